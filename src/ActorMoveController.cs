/*
 * Moves a CharacterController forward along the actor's facing on each Move call, then steers it.
 * If the step reached more than 90% of MoveSpeed, the actor turns smoothly toward the target.
 * Otherwise it counts as blocked and rotates a fixed amount left or right, toward the side where
 * more than half of the teammate positions lie relative to the actor–target line. The collider
 * radius drops to 0.1 during area changes and returns to the value captured in Awake.
 */
using UnityEngine;

//*
//* 角色控制方法 Conventional Move
//*

public class ActorMoveController : MonoBehaviour
{
    public CharacterController controller;//角色物件

    public float MoveSpeed = 2.5f;        //角色移動數值
    public float RotateSpeed = 1f;        //角色旋轉數值

    Vector3 TargetPosition = Vector3.zero;//角色終點

    Vector3 lastPoint;                    //角色ONTRIGGER起始位置

    /// <summary>
    /// Starts as five zero vectors and is replaced on each Move call; its length sets how many
    /// votes CheckTurnDirection counts.
    /// </summary>
    Vector3[] TeamMate = new Vector3[5];  //隊伍位置

    float defaultRadius;                  //人物原始半徑

    void Awake()
    {
        controller = this.gameObject.GetComponent<CharacterController>();

        if (controller == null)
        {
            controller = this.gameObject.AddComponent<CharacterController>();
            controller.height = 2.0f;
            controller.radius = 0.5f;
            controller.center = new Vector3(0, 0.75f, 0);
        }

        defaultRadius = controller.radius;

        lastPoint = this.transform.position;
    }

    public void Move(Vector3[] iTeam, Vector3 iTarget)
    {
        if (Singleton<BattleCenter>.Ins.GamePause)
        {
            return;
        }

        // 轉場時減少角色半徑
        if (Singleton<BattleCenter>.Ins.GetBattleState() == BattleState.ChangeArea)
        {
            controller.radius = 0.1f;
        }
        else
        {
            controller.radius = this.defaultRadius;
        }

        TeamMate = iTeam;

        TargetPosition = iTarget;

        //指定移動方向並且移動
        if (MoveAndCheck())
        {
            //右繞撞到牆，右轉解決
            ActorRotateToTarget();
        }
        else
        {
            //左繞過去
            ActorSmoothRotate();
        }

    }

    /// <summary>
    /// Backward counterpart of MoveAndCheck, with no speed check and no turning, so the pushed
    /// actor keeps its facing.
    /// </summary>
    public void BeKnockAway()
    {
        //指定移動方向並且移動
        Vector3 dir = Vector3.zero;
        dir = Vector3.back;
        dir = this.transform.TransformDirection(dir);
        dir *= MoveSpeed;

        // A vertical velocity of -20*deltaTime, about -0.33 units/s at 60 fps, keeps the
        // controller pressed toward the ground.
        dir.y -= 20 * Time.deltaTime;

        //開始移動
        controller.Move(dir * Time.deltaTime);
    }

    public void PVPMoveToFight()
    {
        //單純被釨走 無需處理目標
        MoveAndCheck();
    }

    private bool MoveAndCheck()
    {
        //指定移動方向並且移動
        Vector3 dir = Vector3.zero;
        dir = Vector3.forward;
        dir = this.transform.TransformDirection(dir);
        dir *= MoveSpeed;

        dir.y -= 20 * Time.deltaTime;

        //開始移動
        controller.Move(dir * Time.deltaTime);

        //記錄移動狀態
        return CheckMoveSpeed();
    }

    /// <summary>
    /// Turns at most 8*RotateSpeed radians per second in the horizontal plane, e.g. about 0.13 rad
    /// per frame with RotateSpeed 1 at 60 fps.
    /// </summary>
    private void ActorRotateToTarget()
    {
        //取得目標方向
        Vector3 targetDir = TargetPosition - transform.position;

        //以一固定旋轉速度 朝目標方向 平滑校正當前方向
        float singleStep = 8 * Time.deltaTime * RotateSpeed;

        Vector3 newDir = Vector3.RotateTowards(new Vector3(transform.forward.x, 0, transform.forward.z),
                                               new Vector3(targetDir.x, 0, targetDir.z),
                                               singleStep,
                                               0f);

        //設定方向
        transform.rotation = Quaternion.LookRotation(newDir);
    }

    /// <summary>
    /// Rotates RotateSpeed degrees per call about the vertical axis, positive for TurnLeft and
    /// negative otherwise, with no deltaTime scaling.
    /// </summary>
    private void ActorSmoothRotate()
    {
        TurnDirection turnDir = CheckTurnDirection();

        //往判斷方向旋轉
        if (turnDir == TurnDirection.TurnLeft)
        {
			transform.Rotate(Vector3.up * RotateSpeed);
        }
        else
        {
			transform.Rotate(Vector3.down * RotateSpeed);
        }
    }


    /// <summary>
    /// Speed is the distance from lastPoint divided by this frame's deltaTime. With MoveSpeed 2.5
    /// and deltaTime 0.02, the step must exceed 0.045 units (2.25 units/s). An unmoved actor
    /// returns false.
    /// </summary>
    bool CheckMoveSpeed()
    {
        //若兩次座標不同
        if (lastPoint != this.transform.position)
        {
            //計算移動速度
            float hSpeed = Vector3.Distance(lastPoint, this.transform.position) / Time.deltaTime;

            //取得上一影格位置
            lastPoint = this.transform.position;

            if (hSpeed > (MoveSpeed * 0.9f))
            {
                return true;
            }
            return false;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Each teammate votes left when Cross(teammate offset, target offset).y is positive. TurnLeft
    /// needs more than count/2 in integer division, e.g. 3 of 5 or 3 of 4; an empty array gives
    /// TurnRight.
    /// </summary>
    TurnDirection CheckTurnDirection()
    {
        int turnLeft = 0;
        int count = 0;

        //轉身方式
        for (int inx = 0; inx < TeamMate.Length; inx++)
        {
            Vector3 cross = TeamMate[inx] - this.transform.position;
            Vector3 forward = TargetPosition - this.transform.position;

            Vector3 resultCross = Vector3.Cross(cross, forward);
            count++;

            //若運算結果為左
            if (resultCross.y > 0)
            {
                turnLeft++;
            }
        }

        //決定轉機方向
        if (turnLeft > (count / 2))
        {
            return TurnDirection.TurnLeft;
        }
        else
        {
            return TurnDirection.TurnRight;
        }

    }
}
