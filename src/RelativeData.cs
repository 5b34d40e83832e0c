using System.Collections;

//------------------------------------------------------------------
//使用規則，在此注釋屬性名稱後的數字，與excel表後方的數字相同，表示該欄位要連動哪個資料表
//1.GemTypeData
//2.SkillData
//--------------------------------------------------------

/// <summary>
/// 存放連動Data 列為Key ex. is gemTypeID = 1000
/// </summary>
public class RelativeData {
    /// <summary>
    /// Keys and values are untyped; the file comment above lists which numbers link to which table.
    /// </summary>
    public Hashtable relativeData = new Hashtable();
    public RelativeData()
    {
    }



}
