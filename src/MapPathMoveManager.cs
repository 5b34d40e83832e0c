/*
 * Drives a horizontal carousel of up to six map prefabs. Loading puts each map under the stage
 * root with a MapPathMove component and a starting position percent, then loads one background and
 * reports completion. Every frame Update eases the stage root back toward its starting spot and
 * handles a tap by raycasting through the render-texture camera. While the mouse button is up, it
 * pulls every map toward a slot on a 0.1 grid, and the map whose slot is 0.5 is treated as the
 * centred one. The arrow buttons set a pending shift that this snapping uses up, and two callbacks
 * report the centred map index and the tapped map index.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MapPathMoveManager : MonoBehaviour
{
    /// <summary>
    /// Spacing between neighbouring maps in position-percent units; FirstMapNearestFloat snaps to
    /// tenths by multiplying by 10, so the two agree only while this stays 0.1.
    /// </summary>
    private const float PointNumber = .1f;
    /// <summary>
    /// Used to offset start positions; CenterNumber / 10 gives 0.5, the percent Update treats as
    /// the centre slot.
    /// </summary>
    private const float CenterNumber = 5f;

    /// <summary>
    /// Pending shift set by the arrow buttons (plus or minus 0.1); Update adds it to the snap
    /// target and subtracts map 0's actual movement from it each frame until it reaches 0.
    /// </summary>
    private float m_MovePercentDist = 0;

    private GameObject mBG = null;

    private Vector3 m_content_OrgPos = Vector3.zero;

    private Camera MyRTCamera = null;

    private Action<int> mMapCurrentIndex_CallBack = null;
    private Action<int> mMapClick_IndexCallBack = null;

    private GameObject BGRoot = null;
    private GameObject m_Stage_root = null;

    /// <summary>
    /// One slot per possible map, sized 6 in Awake; Update goes no further than easing the stage
    /// root until all six slots are filled.
    /// </summary>
    private MapPathMove[] MapPathMoveArray = null;
    /// <summary>
    /// Loaded map objects keyed by their index in the asset ID list.
    /// </summary>
    private Dictionary<int, GameObject> mAreaMapGo = new Dictionary<int, GameObject>();
    public Dictionary<int, GameObject> AreaMapGo { get { return mAreaMapGo; } }
    /// <summary>
    /// Copied to every map each frame; when false, Update skips tap handling and snapping.
    /// </summary>
    public bool enableDrage = true;

    /// <summary>
    /// 限制左右移動
    /// </summary>
    /// <param name="iDis"></param>
    public void ScreenLimit_ContentRootMove(float iDis)
    {
        // Only x changes; content_MoveTo_OrgPos pulls the root back toward its Awake position
        // whenever the mouse button is up.
        var _localPos = m_Stage_root.transform.localPosition;
        m_Stage_root.transform.localPosition = new Vector3(_localPos.x + iDis, _localPos.y, _localPos.z);
    }

    /// <summary>
    /// 右邊切換地圖按鈕
    /// </summary>
    public void OnClickRightBtnEvent()
    {
        // A negative shift lowers every snap target by 0.1, so the map with the next higher index
        // moves into the 0.5 slot.
        m_MovePercentDist = -PointNumber;
    }

    /// <summary>
    /// 左邊切換地圖按鈕
    /// </summary>
    public void ClickLeftBtnEvent()
    {
        // A positive shift raises every target by 0.1, bringing the map with the next lower index
        // to the 0.5 slot; the min/max clamps in Update can stop it short.
        m_MovePercentDist = PointNumber;
    }

    public void SetMapIndexCallBack(Action<int> iCallBack)
    {
        mMapCurrentIndex_CallBack = iCallBack;
    }

    public void SetMapClick_IndexCallBack(Action<int> iCallBack)
    {
        mMapClick_IndexCallBack = iCallBack;
    }

    /// <summary>
    /// 加載地圖
    /// </summary>
    /// <param name="iBGMapAssetID"></param>
    /// <param name="iAssetIDList"></param>
    /// <param name="iIsOpenList"></param>
    /// <param name="iLoadEnd"></param>
    public void LoadSixMapAndLoadBG(string iBGMapAssetID, List<string> iAssetIDList, List<bool> iIsOpenList, Action<GameObject> iLoadEnd)
    {
        LoadSixMapAndLoadBG(0, iBGMapAssetID, iAssetIDList, iIsOpenList, iLoadEnd);
    }

    /// <summary>
    /// 加載地圖
    /// </summary>
    /// <param name="iPreSelectIndex"></param>
    /// <param name="iBGMapAssetID"></param>
    /// <param name="iAssetIDList"></param>
    /// <param name="iIsOpenList">需要傳入6個,未開啟區域的為false</param>
    /// <param name="iLoadEnd"></param>
    public void LoadSixMapAndLoadBG(int iPreSelectIndex, string iBGMapAssetID, List<string> iAssetIDList, List<bool> iIsOpenList, Action<GameObject> iLoadEnd)
    {
        // A fresh dictionary each call means the Add in the load callback cannot collide with keys
        // from an earlier load.
        mAreaMapGo = new Dictionary<int, GameObject>();
        int m_MapNumber = iAssetIDList.Count;

        #region Debug...
        // The range matches the six slots of MapPathMoveArray.
        if (iPreSelectIndex < 0 || iPreSelectIndex > 5)
        {
            Debug.LogError("預設Index只能0 ~ 5 ");
            return;
        }

        if (iIsOpenList.Count < 0 || iIsOpenList.Count > 6)
        {
            Debug.LogError("解鎖資訊不得小於1個或大於6個");
            return;
        }

        if (m_MapNumber < 0 || m_MapNumber > 6)
        {
            Debug.LogError("地圖數不得小於1個或大於6個");
            return;
        }
        #endregion

        InitMapInfo();

        // Kept for Update's tap handling, which maps a hit object's name back to its position in
        // this list.
        MapAssetIDList = iAssetIDList;

        //注系統教學: 為地圖預設教學手指的特殊規則(因舊教學的地圖無手指資源,模擬沒有逾時機制  )
        List<StageAreaData> _settingData = Singleton<SettingsModule>.Ins.GetSettingsData<StageAreaData>();
        // The first settings entry's map ID picks which loaded map gets the teaching finger asset.
        string _topestStageMapID = _settingData[0].mapAssetID;
        string _teachingFingerMap_InputID = "10_01";                //一進來的教學(初步調查)要出現
        int _teachingTargetIndex = -1;

        // One flag per requested map. Loads can finish in any order, so each completion scans
        // every flag, and the background load starts once all are set. With an empty list no load
        // starts, so iLoadEnd is never called.
        bool[] _isLoadArray = new bool[m_MapNumber];
        for (int i = 0; i < m_MapNumber; i++)
        {
            int index = i;
            _isLoadArray[index] = false;

            //為地圖預設教學手指的特殊規則(因舊教學的地圖無手指資源,模擬沒有逾時機制  )
            if (iAssetIDList[index] == _topestStageMapID)
            {
                _teachingTargetIndex = index;
            }

            // The index is passed through the creator and comes back as _index, so each callback
            // knows its own slot.
            Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab_withCustomObj<int>(iAssetIDList[index], index, (_g, _index) =>
            {
                //為地圖預設教學手指的特殊規則(因舊教學的地圖無手指資源,模擬沒有逾時機制  )
                if (_teachingTargetIndex != -1
                    && _index == _teachingTargetIndex
                    )
                {
                    TeachingModule.SetTeachingFingerAsset_static(_g, _teachingFingerMap_InputID);
                }

                // A map left in this slot by an earlier load is destroyed before the new one takes
                // the slot.
                if (MapPathMoveArray[_index] != null)
                {
                    Destroy(MapPathMoveArray[_index].gameObject);
                }
                mAreaMapGo.Add(_index, _g);
                _g.AddChild(m_Stage_root);
                var m_Map = _g.AddComponent<MapPathMove>();

                // The start percent puts the preselected map at 0.5. With iPreSelectIndex 2, map 2
                // gets (2+5-2)*0.1 = 0.5 and map 0 gets 0.3, each neighbour one 0.1 step apart.
                var _preS = (_index + CenterNumber - iPreSelectIndex) * PointNumber;

                float _preMax = 0;
                // For five or fewer maps, _preMax is counted back from the last map: with 3 maps,
                // map 2 gets (5-0)*0.1 = 0.5 and map 0 gets (5-2)*0.1 = 0.3. With six maps it is
                // simply index*0.1.
                if (m_MapNumber <= CenterNumber)
                {
                    _preMax = (CenterNumber - (m_MapNumber - _index - 1)) * PointNumber;
                }
                else
                {
                    _preMax = _index * PointNumber;
                }
                // For example, 0.5 for map 0 and 1.0 for map 5.
                float _prePos = _index * PointNumber + 0.5f;
                m_Map.Set(NinePos, NineShaderSettings, _preS, _preMax, _prePos, iIsOpenList[_index]);
                m_Map.parent = this;
                m_Map.useCamera = MyRTCamera;

                MapPathMoveArray[_index] = m_Map;
                _isLoadArray[_index] = true;

                // Marking the preselected index as already reported keeps Update from firing the
                // current-index callback for it when it settles at 0.5. It is set in every
                // callback, replacing the -1 from InitMapInfo.
                LastOutCallBackIndex = iPreSelectIndex;

                bool _isAllLoadEnd = true;
                foreach (var _check in _isLoadArray)
                {
                    if (_check == false)
                    {
                        _isAllLoadEnd = false;
                    }
                }

                if (_isAllLoadEnd)
                {
                    // iLoadEnd receives the background object, not a map.
                    LoadBG(iBGMapAssetID, (go) =>
                    {
                        iLoadEnd(go);
                    });
                }
            }, false);
        }
    }

    private void InitMapInfo()
    {
        LastOutCallBackIndex = -1;
    }

    private void LoadBG(string iMapAssetID, Action<GameObject> iLoadEnd)
    {
        Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab_withCustomObj<int>(iMapAssetID, 0, (_g, _index) =>
        {
            // The new background is parented before the old one is destroyed, so the old one stays
            // until its replacement is in place.
            _g.AddChild(BGRoot);

            if (mBG != null)
            {
                Destroy(mBG.gameObject);
                mBG = null;
            }
            mBG = _g;

            if (iLoadEnd != null)
            {
                iLoadEnd(_g);
            }
        }, false);
    }

    void Awake()
    {
        InitClickHistory();
        MapPathMoveArray = new MapPathMove[6];
        MyRTCamera = transform.Find("RTCamera").GetComponent<Camera>();
        BGRoot = transform.Find("Bg_root").gameObject;
        m_Stage_root = transform.Find("Stage_root").gameObject;

        // Recorded before any drag offset is applied; content_MoveTo_OrgPos returns the root to
        // this position.
        m_content_OrgPos = m_Stage_root.transform.localPosition;
        LoadArtSettings();
    }

    private enum eMouseStatus
    {
        None = 0,
        BeginClick,
        Dragging
    }
    /// <summary>
    /// All three entries start as None, so FirstMapNearestFloat plainly rounds until Dragging
    /// entries are present.
    /// </summary>
    private void InitClickHistory()
    {
        m_LastDragWayHistory = new List<ClickHistory>()
        {
            new ClickHistory()
            { mouseStatus  = eMouseStatus.None , ClickX = -1 },
            new ClickHistory()
            { mouseStatus = eMouseStatus.None , ClickX = -1 },
            new ClickHistory()
            { mouseStatus = eMouseStatus.None , ClickX = -1},
        };
    }

    List<Vector3> NinePos = new List<Vector3>();
    List<Vector3> NineShaderSettings = new List<Vector3>();
    /// <summary>
    /// Reads eleven anchors, Stage_root/Pos01 to Pos11, taking each one's local position and the
    /// local scale of its TexValue child; both lists are handed to every map in Set. A missing
    /// child throws here.
    /// </summary>
    private void LoadArtSettings()
    {
        NinePos = new List<Vector3>();
        for (int i = 1; i <= 11; ++i)
        {
            NinePos.Add(transform.Find("Stage_root/Pos" + i.ToString("00")).gameObject.transform.localPosition);
        }

        NineShaderSettings = new List<Vector3>();
        for (int i = 1; i <= 11; ++i)
        {
            NineShaderSettings.Add(transform.Find("Stage_root/Pos" + i.ToString("00") + "/TexValue").gameObject.transform.localScale);
        }
    }

    void Update()
    {
        content_MoveTo_OrgPos();

        for (int i = 0; i < MapPathMoveArray.Length; i++)
        {
            // This returns rather than continues, so with any slot empty nothing below runs this
            // frame.
            if (MapPathMoveArray[i] == null)
            {
                return;
            }
        }

        for (int i = 0; i < MapPathMoveArray.Length; i++)
        {
            MapPathMoveArray[i].enableDrage = enableDrage;
        }

        if (enableDrage == false)
        {
            return;
        }

        #region OnClick
        // A release counts as a tap only when the press moved less than 1/80 of the screen width,
        // which is 24 pixels on a 1920-wide screen. Before any press both X values are -1, giving
        // a difference of 0.
        if (Input.GetMouseButtonUp(0) && Mathf.Abs(totalDargStartX - totalDargEndX) < Screen.width / 80f)
        {
            Vector2 Pos = Input.mousePosition;
            // Taps count only between 40% and 90% of screen height and inside the middle 11/13 of
            // the width.
            if (Pos.y < Screen.height * 9 / 10f && Pos.y > Screen.height * 2 / 5f && Pos.x > Screen.width / 13f && Pos.x < Screen.width * 12 / 13f)
            {
                Ray ray = MyRTCamera.ScreenPointToRay(Input.mousePosition);
                RaycastHit[] rch = Physics.RaycastAll(ray);
                if (rch.Length > 0)
                {
                    // Only the closest hit is kept, found by sorting on distance.
                    if (rch.Length > 1)
                    {
                        List<RaycastHit> rchlist = new List<RaycastHit>();
                        rchlist.AddRange(rch);
                        rchlist.Sort(delegate (RaycastHit x, RaycastHit y) { return x.distance.CompareTo(y.distance); });
                        rch = new RaycastHit[] { rchlist[0] };
                    }

                    if (rch[0].collider.gameObject.transform.parent != null)
                    {
                        // The collider's grandparent name, minus its last seven characters, must
                        // equal an entry of MapAssetIDList; its position in that list is the
                        // reported index.
                        string _name = rch[0].collider.gameObject.transform.parent.parent.name;
                        _name = _name.Remove(_name.Length - 7, 7);
                        if (mMapClick_IndexCallBack != null && MapAssetIDList.Contains(_name))
                        {
                            mMapClick_IndexCallBack(MapAssetIDList.IndexOf(_name));
                        }
                    }
                }
            }
        }
        #endregion

        SetMouseHistory();

        #region 拖曳時,滯留的慣性狀態
        // Snapping runs only while the button is up; this loop leaves the maps alone during a
        // press.
        if (!Input.GetMouseButton(0))
        {
            // Snap target for map 0. For example, percent 0.23 rounds to 0.2, and after a
            // right-button press it becomes 0.2 - 0.1 = 0.1.
            float _fixFirstMapNearestFloat = FirstMapNearestFloat() + m_MovePercentDist;

            for (int i = 0; i < MapPathMoveArray.Length; i++)
            {
                float _number = _fixFirstMapNearestFloat + i * PointNumber;
                float _dist = _number - MapPathMoveArray[i].PositionPercent;
                // dist is target minus current, so _number + _dir * _asbDist rebuilds the current
                // percent, and shrinking _asbDist moves the map toward its target.
                float _dir = _dist > 0 ? -1 : 1;

                float _asbDist = Mathf.Abs(_dist);

                // A button-driven shift closes the gap at a constant 0.3 per second. Otherwise the
                // gap shrinks by 5*deltaTime of itself each frame: 0.03 at 60 fps becomes 0.0275.
                if (Mathf.Abs(m_MovePercentDist) > 0)
                {
                    _asbDist -= Time.deltaTime * 0.3f;
                }
                else
                {
                    _asbDist -= (Time.deltaTime * _asbDist) * 5;
                }

                // Once a map is within 0.05 of its slot, the drag start and end X are reset to -1,
                // so the next press records a fresh start.
                if (_asbDist < 0.05f)
                {
                    ClearMouseDragHistory();
                }

                if (_asbDist < 0)
                {
                    _asbDist = 0;
                }

                // The map whose target equals 0.5 is the centred one. If it is unlocked, its
                // Club_Particle child and Animator are switched on. The index callback fires only
                // when the centred index changes, and every other map's particle is switched off.
                if (_number == CenterNumber / 10)      //Middle Number
                {
                    if (!MapPathMoveArray[i].isLock)
                    {
                        if (!MapPathMoveArray[i].gameObject.transform.Find("Club_Particle").gameObject.activeSelf)
                        {
                            MapPathMoveArray[i].gameObject.transform.Find("Club_Particle").gameObject.SetActive(true);
                        }

                        if (MapPathMoveArray[i].gameObject.GetComponent<Animator>() != null && !MapPathMoveArray[i].gameObject.GetComponent<Animator>().enabled)
                        {
                            MapPathMoveArray[i].gameObject.GetComponent<Animator>().enabled = true;
                        }
                    }

                    if (mMapCurrentIndex_CallBack != null && i != LastOutCallBackIndex)
                    {
                        LastOutCallBackIndex = i;
                        mMapCurrentIndex_CallBack(i);
                    }
                }
                else
                {
                    MapPathMoveArray[i].gameObject.transform.Find("Club_Particle").gameObject.SetActive(false);
                }

                float _newPositionPercent = _number + _dir * _asbDist;
                // The map's own min and max percent clamp the step, which can make it smaller than
                // planned.
                if (_newPositionPercent > MapPathMoveArray[i].MaxPositionPercent)
                {
                    _newPositionPercent = MapPathMoveArray[i].MaxPositionPercent;
                }
                else if (_newPositionPercent < MapPathMoveArray[i].MinPositionPercent)
                {
                    _newPositionPercent = MapPathMoveArray[i].MinPositionPercent;
                }

                // The step actually taken this frame, clamp included.
                float _AddDist = _newPositionPercent - MapPathMoveArray[i].PositionPercent;
                MapPathMoveArray[i].PositionPercent = _newPositionPercent;

                //純粹自己會移動的功能
                if(i == 0)
                {
                    // Map 0's step is subtracted from the pending button shift, and the shift is
                    // zeroed once the step exceeds what is left. For example, 0.1 pending and a
                    // 0.004 step leaves 0.096.
                    float _dir2 = m_MovePercentDist > 0 ? 1 : -1;

                    if (Mathf.Abs(m_MovePercentDist) - Mathf.Abs(_AddDist) < 0)
                    {
                        m_MovePercentDist = 0;
                    }
                    else
                    {
                        m_MovePercentDist = _dir2 * (Mathf.Abs(m_MovePercentDist) - Mathf.Abs(_AddDist));
                    }
                }
            }
        }
        #endregion
        // Records drag X only while the button is held; the tap test at the top of a later frame
        // reads these values.
        SetMouseDragHistory();
    }

    private void content_MoveTo_OrgPos()
    {
        if (Input.GetMouseButton(0))
            return;

        // Each frame with the button up moves the root 5*deltaTime of the remaining offset: a
        // 10-unit offset at dt 0.02 moves 1 unit.
        Vector3 _normalize = (m_content_OrgPos - m_Stage_root.transform.localPosition);
        m_Stage_root.transform.localPosition += (_normalize * Time.deltaTime * 5);
    }

    /// <summary>
    /// 尋找地圖滑動靠齊的點數
    /// </summary>
    /// <returns></returns>
    private float FirstMapNearestFloat()
    {
        int baseNumber = 0;
        // When the last two history entries are Dragging and the drag exceeded 1/40 of the screen
        // width, the target rounds in the drag direction: up if entry 2's X is greater than entry
        // 1's, otherwise down. In every other case it rounds to the nearest tenth. For example,
        // 0.23 gives 0.3, 0.2 or 0.2.
        if (m_LastDragWayHistory[2].mouseStatus == eMouseStatus.Dragging && m_LastDragWayHistory[1].mouseStatus == eMouseStatus.Dragging)
        {
            if (Mathf.Abs(totalDargStartX - totalDargEndX) > Screen.width / 40f)
            {
                if (m_LastDragWayHistory[2].ClickX - m_LastDragWayHistory[1].ClickX > 0)
                {
                    baseNumber = Mathf.CeilToInt(MapPathMoveArray[0].PositionPercent * 10);
                }
                else
                {
                    baseNumber = Mathf.FloorToInt(MapPathMoveArray[0].PositionPercent * 10);
                }
            }
            else
            {
                baseNumber = Mathf.RoundToInt(MapPathMoveArray[0].PositionPercent * 10);
            }
        }
        else
        {
            baseNumber = Mathf.RoundToInt(MapPathMoveArray[0].PositionPercent * 10);
        }

        return baseNumber / 10f;
    }

    private void SetMouseHistory()
    {
    }

    private void ClearMouseDragHistory()
    {
        totalDargStartX = -1;
        totalDargEndX = -1;
    }

    /// <summary>
    /// -1 marks that no press is recorded; SetMouseDragHistory takes a new start only while both
    /// values are -1.
    /// </summary>
    private float totalDargStartX = -1;
    private float totalDargEndX = -1;
    private void SetMouseDragHistory()
    {
        if (Input.GetMouseButton(0))
        {
            if (totalDargStartX == -1 && totalDargEndX == -1)
            {
                totalDargStartX = Input.mousePosition.x;
            }
            totalDargEndX = Input.mousePosition.x;
        }

    }

    private class ClickHistory
    {
        public eMouseStatus mouseStatus;
        public float ClickX = -1;
    }

    private List<ClickHistory> m_LastDragWayHistory = new List<ClickHistory>();
    private List<string> MapAssetIDList = new List<string>();
    private int LastOutCallBackIndex = -1;
    /// <summary>
    /// Keeps the history at three entries by dropping the oldest, so index 2 is the newest and
    /// index 1 the one before it, as FirstMapNearestFloat reads them.
    /// </summary>
    private void AddClickHistory(ClickHistory iClickHistory)
    {
        m_LastDragWayHistory.Add(iClickHistory);
        if (m_LastDragWayHistory.Count > 3)
        {
            m_LastDragWayHistory.RemoveAt(0);
        }
    }
}
