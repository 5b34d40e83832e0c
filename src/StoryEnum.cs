/// <summary>
/// story的enum
/// </summary>
public class StoryEnum
{

    /// <summary>
    /// 角色出入場方式
    /// </summary>
    public enum eAdmission
    {
        /// <summary>
        /// The underlying numbers of these enums follow declaration order starting at 0, unless a
        /// value is given.
        /// </summary>
        Straight, //直出直入
        FromLeft,
        FromRight,
    }
    public enum eBrightness
    {
        Normal,//原圖
        BlackAlpha,//黑畫面
    }
    public enum eDirect
    {
        Left,
        Right,
    }
    public enum eDynamic
    {
        None,
        Shake,
        Bobs,
    }

    /// <summary>
    /// enum_角色停止方式
    /// </summary>
    public enum eExit
    {
        Stay,
        ReturnLeft,
        ReturnRight
    }
    public enum eExpression
    {
        Default,//預設_由角色本身做決定，通常使用 Normal
        Normal,                             //一般
        Joy,
        Angry,                              //生氣
        Sad,                                //悲傷
        Happy,
        Surprise,
        Confused,
        Unwilling,                          //不甘心
        SinisterSmile,
        Shy,                                //害羞
    }

    /// <summary>
    /// 角色表情狀態
    /// </summary>
    public enum eMood
    {
        None,
        Like,					    //愛心
        Sweating,					//汗
        Angry,
        Discover,
        Helpless,					//無可奈何
        Silence,					//著黑線
        Shock,						//驚訝
        Surprise,
        Doubt,						//疑惑
        Chaos,					    //混亂
    }

    /// <summary>
    /// enum_場景
    /// </summary>
    public enum eScene
    {
        /// <summary>
        /// StorySceneManager parses sceneEffect entries as these numbers: Idle is 0 and
        /// ChangeEffect is 10. WhiteSpeedLine (8) and BlackSpeedLine (9) have no case there and
        /// reach its NotSupportedException.
        /// </summary>
        Idle,
        Move,
        Flare,
        Shake,
        Brighten,                           //畫面亮
        Darken,                             //畫面暗
        WhiteAlpha,                         //白畫面
        BlackAlpha,                         //黑畫面
        WhiteSpeedLine,                 //白速度線
        BlackSpeedLine,                 //黑速度線
        ChangeEffect,
    }

    public enum eTextFrame
    {
        /// <summary>
        /// The values are 0 to 3, plus Shake = 10. StoryTextManager selects the frame at index
        /// textBg - 1, so Dialog (1) uses the first frame in its list.
        /// </summary>
        OffScreenNone,
        Dialog,
        DialogHigh,
        DialogOS,
        Shake = 10
    }


    /// <summary>
    /// 判斷是否為螢幕外無文字外框
    /// </summary>
    public static bool IsOffScreenTextFrame(int textType)
    {
        // Any int can be cast, including values that are not defined here. Those fall through the
        // switch and return false.
        StoryEnum.eTextFrame type = (StoryEnum.eTextFrame)textType;
        switch (type)
        {
            case StoryEnum.eTextFrame.OffScreenNone:
                return true;
        }
        return false;
    }

    /// <summary>
    /// 判斷是否為對話文字框
    /// </summary>
    public static bool IsDialogTextFrame(int textType)
    {
        // Only 1, 2 and 3 return true. Shake (10) and OffScreenNone (0) return false.
        StoryEnum.eTextFrame type = (StoryEnum.eTextFrame)textType;
        switch (type)
        {
            case StoryEnum.eTextFrame.Dialog:
            case StoryEnum.eTextFrame.DialogHigh:
            case StoryEnum.eTextFrame.DialogOS:
                return true;
        }
        return false;
    }

}
