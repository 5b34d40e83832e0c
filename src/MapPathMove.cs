/*
 * Moves this object along a node path at a fraction PositionPercent that horizontal mouse drags
 * change. A second path, read at the same fraction, drives shader values on the children of
 * "map_root". Set supplies both node lists, the limits and the lock state, and must run before
 * SetArtValue can place the object. Each Update records the mouse into a three-entry history and
 * turns the x change of the last two entries into a percent change. It then clamps the result to
 * the limits and hands any overshoot to the parent manager.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapPathMove : MonoBehaviour
{
    public bool isLock { get; internal set; }
    public MapPathMoveManager parent;
    Vector3[] NodeData;
    Vector3[] ShaderNodeData;

    iTweenPath cp_ITweenPath;
    iTweenPath cp_ITweenShader;

    public bool enableDrage = true;

    public float PositionPercent;
    public float MinPositionPercent;
    public float MaxPositionPercent = 1;

    private List<ClickHistory> m_ClickHistory = new List<ClickHistory>();

    public Camera useCamera;

    void Awake()
    {
        cp_ITweenPath = gameObject.AddComponent<iTweenPath>();
        cp_ITweenPath.pathName = "MyPath";
        cp_ITweenShader = gameObject.AddComponent<iTweenPath>();
        cp_ITweenShader.pathName = "MyShader";

        // Prefilled with three idle entries so Update can read indices 1 and 2 from the first
        // frame.
        m_ClickHistory = new List<ClickHistory>(){
            new ClickHistory{
                mouseStatus = eMouseStatus.None,
                ClickX = -1
            },
            new ClickHistory{
                mouseStatus = eMouseStatus.None,
                ClickX = -1
            },
            new ClickHistory{
                mouseStatus = eMouseStatus.None,
                ClickX = -1
            }
        };
    }

    public void Set(List<Vector3> iListVec3, List<Vector3> iShader, float iPercent,float iMin,float iMax,bool iIsLock)
    {
        MaxPositionPercent = iMax;
        MinPositionPercent = iMin;
        cp_ITweenPath.nodes = iListVec3;
        NodeData = cp_ITweenPath.nodes.ToArray();

        cp_ITweenShader.nodes = iShader;
        ShaderNodeData = cp_ITweenShader.nodes.ToArray();

        this.PositionPercent = iPercent;
        this.isLock = iIsLock;
        transform.Find("Lock").gameObject.SetActive(iIsLock);
        SetArtValue();
    }

    void AddClickHistory(ClickHistory iClickHistory)
    {
        // Keeps only the three newest samples: index 2 is the latest frame and index 1 the frame
        // before it.
        m_ClickHistory.Add(iClickHistory);
        if(m_ClickHistory.Count > 3)
        {
            m_ClickHistory.RemoveAt(0);
        }
    }

    void Update()
    {
        if(enableDrage == false)
        {
            return;
        }
        SetMouseHistory();
        
        if (m_ClickHistory[2].mouseStatus == eMouseStatus.Dragging)
        {
            float _moveValue = m_ClickHistory[2].ClickX - m_ClickHistory[1].ClickX;
            // A drag across the full screen width moves a third of the path: on a 1000 px screen,
            // 300 px gives 300 / 1000 / 3 = 0.1.
            PositionPercent += _moveValue / (float)Screen.width / 3f;
            if (PositionPercent > MaxPositionPercent)
            {
                // The overshoot is passed signed. At 0.95 with max 1, a 0.1 step reaches 1.05, so
                // 0.05 goes to the parent and the percent clamps to 1. Below the minimum the value
                // passed is negative.
                parent.ScreenLimit_ContentRootMove(PositionPercent - MaxPositionPercent);
                PositionPercent = MaxPositionPercent;
            }
            else if (PositionPercent < MinPositionPercent)
            {

                parent.ScreenLimit_ContentRootMove(PositionPercent - MinPositionPercent);
                PositionPercent = MinPositionPercent;
            }
        }
        SetArtValue();
    }

    void SetArtValue()
    {
        // iTween.PointOnPath returns the point at the given fraction of the node list.
        transform.localPosition = iTween.PointOnPath(NodeData, PositionPercent);
        // On the shader path, y feeds "radius" and z feeds "resolution".
        var _v4Value = iTween.PointOnPath(ShaderNodeData, PositionPercent);
        // The lock state is reapplied every frame: "_Range" 1, the particle child hidden and the
        // Animator disabled. The unlocked branch sets "_Range" to 0 but does not re-enable the
        // particle child or the Animator.
        if (isLock)
        {
            SetAllEffect("_Range", 1);
            transform.Find("Club_Particle").gameObject.SetActive(false);
            if (gameObject.GetComponent<Animator>() != null)
            {
                gameObject.GetComponent<Animator>().enabled = false;
            }
        }
        else
        {
            SetAllEffect("_Range", 0);
        }
        SetAllEffect("radius", _v4Value.y);
        SetAllEffect("resolution", _v4Value.z);
    }

    void SetAllEffect(string iVariableName, float iValue)
    {
        var _cp_Trans = transform.Find("map_root").transform;
        foreach (Transform _tran in _cp_Trans)
        {
            if (_tran.gameObject.GetComponent<Renderer>() != null)
            {
                // Renderer.material gives each renderer its own material instance, so values are
                // set per object rather than on a shared asset.
                _tran.gameObject.GetComponent<Renderer>().material.SetFloat(iVariableName, iValue);
            }
        }
    }

    private enum eMouseStatus
    {
        None = 0,
        BeginClick,
        Dragging,
        
    }

    private class ClickHistory
    { 
        public eMouseStatus mouseStatus;
        public  float ClickX = -1;
    }

    void SetMouseHistory()
    {
        if (Input.GetMouseButton(0))
        {
            eMouseStatus _eMouse = eMouseStatus.None;
            // A drag only begins on the frame the button goes down over a "TouchCollider" hit.
            // Holding the button down from anywhere else returns without recording, so the history
            // stays idle.
            if (m_ClickHistory[2].mouseStatus == eMouseStatus.None)
            {
                if (Input.GetMouseButtonDown(0) && IsTouchCollider())
                {
                    _eMouse = eMouseStatus.BeginClick;
                }
                else
                {
                    return;
                }
            }
            else
            {
                // Once a drag has begun, every held frame is a Dragging sample; the first one
                // measures from the BeginClick x.
                _eMouse = eMouseStatus.Dragging;
            }
            AddClickHistory(new ClickHistory() { mouseStatus = _eMouse, ClickX = Input.mousePosition.x });
        }
        else
        {
            // Releasing the button records an idle sample, which stops movement from the next
            // frame.
            AddClickHistory(new ClickHistory() { mouseStatus = eMouseStatus.None, ClickX = -1 });
        }
    }

    bool IsTouchCollider()
    {

        Ray _ray = useCamera.ScreenPointToRay(Input.mousePosition);
        RaycastHit[] hitObj = Physics.RaycastAll(_ray);

        if (hitObj != null && hitObj.Length > 0)
        {
            foreach (RaycastHit _r in hitObj)
            {
                // Matches by name on any hit along the ray, including colliders on other objects.
                if (_r.transform.name == "TouchCollider")
                {
                    return true;
                }
            }
        }
        return false;
    }
}
