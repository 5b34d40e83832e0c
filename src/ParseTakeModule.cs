/*
 * Builds a story scene from a JSONTake description and turns its entries into scene objects and
 * AMTween animations. SetJsonTake stores the take. InitialJsonTake then runs Init, which clears
 * the reflection caches and creates the skip button, an orthographic UI camera with a Canvas and,
 * outside the tutorial, a story camera prefab. When the camera step finishes,
 * CreateAMTweenOnGameObj applies every init entry and sends every action to a parse method chosen
 * by its method string. Story playback starts only if none of them failed. Each parse method fills
 * a Hashtable whose keys AMTween reads, and finds its targets through GetGO and name-keyed
 * reflection caches. Start must run before Init, because it sets the StoryPlayModule and
 * LanguageModule references that Init uses.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Reflection;

/// <summary>
/// This is the main class that takes in a JSON String and parses it
/// </summary>

public class ParseTakeModule : DataModuleBase
{
    /// <summary>
    /// Component cache keyed as "objectName.ComponentName", for example "Speaker.AudioSource". It
    /// is filled by getCMP and emptied at each Init.
    /// </summary>
    Dictionary<string, Component> dictComponents = new Dictionary<string, Component>();
    /// <summary>
    /// MethodInfo cache keyed as component name, method name and each parameter type name joined by
    /// dots, such as "MegaMorph.SetPercent.System.Int32.System.Single". It does not include the
    /// object name, because a MethodInfo belongs to the component type.
    /// </summary>
    Dictionary<string, MethodInfo> dictMethodInfos = new Dictionary<string, MethodInfo>();
    /// <summary>
    /// Field and property caches keyed as "ComponentName.memberName". A cached entry may be null
    /// when the member was not found.
    /// </summary>
    Dictionary<string, FieldInfo> dictFieldInfos = new Dictionary<string, FieldInfo>();
    Dictionary<string, PropertyInfo> dictPropertyInfos = new Dictionary<string, PropertyInfo>();
    /// <summary>
    /// Cameras listed by the latest "cameraswitcher" init entry. Init resets this to null. It is
    /// passed to AMTween.SetTopCamera and to camera fades.
    /// </summary>
    private Camera[] allCameras;
    /// <summary>
    /// Orthographic camera that renders the Canvas. It is found by name or created, and it is
    /// configured only while this field is null.
    /// </summary>
    private Camera storyUICamera;

    /// <summary>
    /// Camera loaded from the "StoryCamera" prefab. It is not created in tutorial mode.
    /// GetGO("StoryCamera"), the LookStoryCamera targets and parseStoryCameraFOV read it.
    /// </summary>
    Camera storyCamera;
    /// <summary>
    /// World position of the UI camera. The canvas is its child at local z 100, so the canvas sits
    /// at (10000, 0, 0).
    /// </summary>
    Vector3 uiCameraPosition = new Vector3(10000f, 0f, -100f);
    Canvas canvas;

    /// <summary>
    /// Empty placeholder objects that GetGO creates for IDs it cannot resolve. OnDestroySetting
    /// destroys them.
    /// </summary>
    private List<GameObject> m_list_createGobj = new List<GameObject>();

    /// <summary>
    /// Dialog prefab instance, resolved by the first Dialog action and moved under the canvas.
    /// Later Dialog actions and RestDialogMessage reuse it.
    /// </summary>
    private GameObject DialogObj;


    private JSONTake CurrentJsonTake;

    /// <summary>
    /// Exists only when IsShowSkipBtn was true during Init. parseDialog moves it under the dialog's
    /// SkipRoot.
    /// </summary>
    private SkipStoryBtn_UIComp m_skip_UIComp;

    /// <summary>
    /// Black panel object, resolved by the first BlackPanel action. The child references below are
    /// found at the same time, so no later lookup is needed.
    /// </summary>
    private GameObject m_blakcPanel;
    private GameObject m_DialogPanelObj;
    private GameObject m_FullScreenBlack;
    private Image m_blackPaneImage;
    private Text m_txt_FilmEffectPanel;
    private Text m_txt_FullScreenDarkness;

    /// <summary>
    /// Both module references are assigned in Start. Every method that reads them needs Start to
    /// have run first.
    /// </summary>
    private LanguageModule m_languageModule;
    private StoryPlayModule m_storyPlayModule;

    /// <summary>
    /// 設定當前攝影棚的JSON轉換成class
    /// </summary>
    /// <param name="json"></param>
    public void SetJsonTake(JSONTake json)
    {
        // Must be set before InitialJsonTake, because CreateAMTweenOnGameObj and the parse methods
        // read this take.
        CurrentJsonTake = json;
    }

    /// <summary>
    /// Clears all four reflection caches, so names resolved for a previous take cannot return stale
    /// components or members. The steps run in order: skip button, UI camera and canvas, then the
    /// story camera. iInitialOverAction runs only from CreatCamera, either right away or from the
    /// prefab callback, and its bool result is ignored.
    /// </summary>
    private void Init(Func<bool> iInitialOverAction)
    {
        dictComponents.Clear();
        dictMethodInfos.Clear();
        dictFieldInfos.Clear();
        dictPropertyInfos.Clear();


        allCameras = null;

        CreateSkipStoryBtn();
        CreatUICamera();
        CreatCamera(iInitialOverAction);
    }

    /// <summary>
    /// Adds a SkipStoryBtn_UIComp to the "SkipBtn" prefab instance. Its click calls
    /// StoryPlayModule.SkipStory and its countdown is reset. The button is not parented here;
    /// parseDialog places it later.
    /// </summary>
    private void CreateSkipStoryBtn()
    {
        if (m_storyPlayModule.IsShowSkipBtn())
        {
            CreateSimplePrefab("SkipBtn", (GameObject iCreateBtn) =>
            {
                m_skip_UIComp = iCreateBtn.AddComponent<SkipStoryBtn_UIComp>();
                m_skip_UIComp.OnSkipClick(m_storyPlayModule.SkipStory);
                m_skip_UIComp.ResetCountdownTime();
            });
        }
    }

    /// <summary>
    /// Reuses an object named "StoryUICamera" if one exists and adds a Camera only when that object
    /// has none. The settings below are applied only when the field was null on entry.
    /// </summary>
    private void CreatUICamera()
    {
        if (storyUICamera == null)
        {
            GameObject storyUICameraObj = GameObject.Find("StoryUICamera");

            if (storyUICameraObj == null)
            {
                storyUICameraObj = new GameObject("StoryUICamera");
                storyUICamera = storyUICameraObj.AddComponent<Camera>();
            }
            else
            {
                storyUICamera = storyUICameraObj.GetComponent<Camera>();
                if (storyUICamera == null)
                {
                    storyUICamera = storyUICameraObj.AddComponent<Camera>();
                }
            }

            storyUICamera.orthographic = true;
            // 320 is half of the 640 reference height given to the CanvasScaler below. Depth 40
            // makes this camera draw after cameras with a lower depth.
            storyUICamera.orthographicSize = 320f;
            storyUICamera.clearFlags = CameraClearFlags.SolidColor;
            storyUICamera.depth = 40;
            storyUICamera.transform.position = uiCameraPosition;
        }

        // The canvas is created once, as a child of the UI camera, so destroying the camera in
        // OnDestroySetting also removes the canvas and everything parented to it. The canvas
        // renders through this camera and scales against a 1136x640 reference.
        if (!canvas)
        {
            GameObject _canvasObj = new GameObject("Canvas");
            _canvasObj.transform.SetParent(storyUICamera.transform, false);
            _canvasObj.transform.localPosition = new Vector3(0, 0, 100);
            canvas = _canvasObj.AddComponent<Canvas>();
            canvas.renderMode = RenderMode.ScreenSpaceCamera;
            canvas.worldCamera = storyUICamera;
            CanvasScaler canvasScaler_Ui = _canvasObj.AddComponent<CanvasScaler>();
            canvasScaler_Ui.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
            canvasScaler_Ui.referenceResolution = new Vector2(1136,640);

            // GraphicRaycaster lets graphics on this canvas receive pointer events, including the
            // full-screen click image below.
            _canvasObj.AddComponent<GraphicRaycaster>();

            // The full-screen image is set as the canvas's first child, so it draws behind later
            // children. A click on it calls OnClickEvent_PushStory. Its InputID is "storyBtn" in
            // the tutorial and "1" otherwise.
            CreateSimplePrefab("Raycast_FullScreenImg", (GameObject iImgGObj) =>
            {
                BtnClickEvent _Btn = iImgGObj.AddComponent<BtnClickEvent>();
                _Btn.OnBtnClickCall = m_storyPlayModule.OnClickEvent_PushStory;
                _Btn.InputID = m_storyPlayModule.IsOnTutorial()? "storyBtn" : "1";
                iImgGObj.transform.SetParent(_canvasObj.transform, false);
                iImgGObj.transform.SetAsFirstSibling();
            });
        }
    }

    /// <summary>
    /// In tutorial mode, or when a story camera already exists, the callback runs at once.
    /// Otherwise the prefab is instantiated, renamed to "StoryCamera" so the name matches what
    /// GetGO checks, and its Camera is stored before the callback runs.
    /// </summary>
    private void CreatCamera(Func<bool> iCameraCreateOverEvent)
    {
        if (storyCamera == null && !m_storyPlayModule.IsOnTutorial())
        {
            CreateSimplePrefab("StoryCamera", (GameObject iStoryCameraGO) =>
            {
                iStoryCameraGO.name = "StoryCamera";
                storyCamera = iStoryCameraGO.GetComponent<Camera>();
                iCameraCreateOverEvent();
            });
        }
        else
        {
            iCameraCreateOverEvent();
        }
    }

    /// <summary>
    /// Forwards to UIPrefabCreatorModule.CreateSimplePrefab with false as the third argument and
    /// hands the instance to the caller's callback.
    /// </summary>
    private void CreateSimplePrefab(string iResource, Action<GameObject> iInstantiateCallBack)
    {
        Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(iResource, (GameObject iInstantiateObj) =>
        {
            iInstantiateCallBack(iInstantiateObj);
        }, false);
    }

    /// <summary>
    /// Copies fog and skybox settings into RenderSettings. The fog color, density and mode are
    /// written only when fog is on. The integer FogMode is cast straight to Unity's FogMode enum.
    /// The skybox is replaced only when a material name is given, and it becomes null if
    /// getMaterial cannot find that name.
    /// </summary>
    private void SeceneSetting(JSONScene setting)
    {
        RenderSettings.fog = setting.isFog;
        if (setting.isFog)
        {
            RenderSettings.fogColor = setting.FogColor.toColor();
            RenderSettings.fogDensity = setting.Density;
            RenderSettings.fogMode = (FogMode)setting.FogMode;
        }
        if (setting.SkyBoxMat != null)
        {
            RenderSettings.skybox = getMaterial(setting.SkyBoxMat);
        }
    }

    /// <summary>
    /// Destroying the UI camera also destroys the canvas under it, along with the dialog, black
    /// panel, text and click image parented there. The fields are not cleared, but Unity's null
    /// check treats destroyed objects as null, so the next Init rebuilds the camera and canvas.
    /// </summary>
    public void OnDestroySetting()
    {
        if (storyUICamera) GameObject.Destroy(storyUICamera.gameObject);
        if (storyCamera) GameObject.Destroy(storyCamera.gameObject);

        // The camera fade object is found by its scene name, "AMCameraFade", because this module
        // holds no reference to it.
        GameObject CameraFadeObj = GameObject.Find("AMCameraFade");
        if (CameraFadeObj) GameObject.Destroy(CameraFadeObj);

        for (int i = 0; i < m_list_createGobj.Count; i++)
        {
            GameObject.Destroy(m_list_createGobj[i]);
        }
    }

    /// <summary>
    /// 初始化Animator動畫物件
    /// </summary>
    public void InitialJsonTake()
    {
        // Passes CreateAMTweenOnGameObj as the completion callback, so parsing starts only after
        // the story camera is ready.
        Init(CreateAMTweenOnGameObj);
    }

    /// <summary>
    /// 解析GameObject，生成AMTween
    /// </summary>
    public bool CreateAMTweenOnGameObj()
    {
        // Parsing comes first. GetGO activates the objects it resolves, and FindObjectsOfType
        // returns only active objects, so LookStoryCamera components on those objects are found
        // below.
        bool isError = IsErrorOccured();

        LookStoryCamera[] _lookStoryCameraArray = GameObject.FindObjectsOfType<LookStoryCamera>();
        foreach (var lookStoryObj in _lookStoryCameraArray)
        {
            lookStoryObj.LookTarget = storyCamera.transform;
        }

        // In the tutorial, only the first ObjIDs entry whose Asset equals the literal "g026_01"
        // gets an AutoAdaptiveScreen, and only if it does not already have one.
        if (m_storyPlayModule.IsOnTutorial())
        {
            for (int i = 0, iMax = CurrentJsonTake.ObjIDs.Length; i < iMax; i++)
            {
                if (CurrentJsonTake.ObjIDs[i].Asset.Equals("g026_01"))
                {
                    if (!GetGO(CurrentJsonTake.ObjIDs[i].ID).GetComponent<AutoAdaptiveScreen>())
                    {
                        GetGO(CurrentJsonTake.ObjIDs[i].ID).AddComponent<AutoAdaptiveScreen>();
                    }
                    break;
                }
            }
        }

        // Playback starts only when every init and action parsed without error. The return value
        // reports the same result.
        if (!isError)
        {
            m_storyPlayModule.StartPlayStroy();
        }

        return !isError;
    }

    /// <summary>
    /// 使用JSONTake資訊初始化物件與動畫參數
    /// </summary>
    private bool IsErrorOccured()
    {
        // Init entries are applied before actions, each list in order. A failing entry does not
        // stop the loop: every entry is still processed, and the method returns true if any one
        // failed.
        JSONTake take = CurrentJsonTake;

        //Parse the JSON Take object using a similar (in)human-readable syntax
        bool isError = false;

        // 初始化物件資訊
        if (take.inits != null)
        {
            foreach (JSONInit init in take.inits)
            {
                if (false == setInitialValue(init))
                {
                    isError = true;
                }
            }
        }

        //動畫參數

        if (take.actions != null)
        {
            foreach (JSONAction a in take.actions)
            {
                // Method strings are matched exactly and are case-sensitive. Most keys are
                // lowercase, while "Text", "VertexColor", "Dialog", "BlackPanel" and
                // "StoryCameraFOV" are capitalised.
                switch (a.method)
                {
                    case "moveto":
                        if (false == parseMoveTo(a))
                        {
                            isError = true;
                        }
                        break;
                    case "rotateto":
                        if (false == parseRotateTo(a))
                        {
                            isError = true;
                        }
                        break;
                    case "lookfollow":
                        if (false == parseLookFollow(a))
                        {
                            isError = true;
                        }
                        break;
                    case "looktofollow":
                        if (false == parseLookToFollow(a))
                        {
                            isError = true;
                        }
                        break;
                    case "playanimation":
                        if (false == parsePlayAnimation(a))
                        {
                            isError = true;
                        }
                        break;
                    case "playaudio":
                        // When BGM_State is false the && stops before parsePlayAudio, so the audio
                        // action is skipped without counting as an error.
                        if (Singleton<SoundModule>.Ins.BGM_State && false == parsePlayAudio(a))
                        {
                            isError = true;
                        }
                        break;
                    case "propertyto":
                        if (false == parsePropertyTo(a))
                        {
                            isError = true;
                        }
                        break;
                    case "sendmessage":
                        if (false == parseSendMessage(a))
                        {
                            isError = true;
                        }
                        break;
                    case "invokemethod":
                        if (false == parseInvokeMethod(a))
                        {
                            isError = true;
                        }
                        break;
                    case "camerafade":
                        if (false == parseCameraFade(a))
                        {
                            isError = true;
                        }
                        break;
                    case "Text":
                        if (false == parseText(a))
                        {
                            isError = true;
                        }
                        break;
                    case "VertexColor":
                        if (false == parseVertexColor(a))
                        {
                            isError = true;
                        }
                        break;
                    case "Dialog":
                        if (false == parseDialog(a))
                        {
                            isError = true;
                        }
                        break;
                    case "BlackPanel":
                        if (false == parseBlackPanel(a))
                        {
                            isError = true;
                        }
                        break;
                    case "StoryCameraFOV":
                        if (false == parseStoryCameraFOV(a))
                        {
                            isError = true;
                        }
                        break;

                    // Any method string not listed above is logged and marks the take as failed.
                    // The remaining actions are still parsed.
                    default:
                        Debug.LogWarning("Animator: Error parsing method '" + a.method + "'");
                        isError = true;
                        break;
                }
            }
        }
        return isError;
    }

    // Set initial values for GameObjects, Components, etc.
    private bool setInitialValue(JSONInit init)
    {
        // Chooses how to apply the entry from init.type. Returns false on a missing required field
        // or an unknown type, and true otherwise.
        switch (init.type)
        {
            case "position":
                if(init.position == null || init.Identify == null)
                {
                    return false;
                }
                GameObject Obj = GetGoByJsonInit(init);
                // When bools[0] is true, the object is moved under the canvas with its world
                // position kept. The position assignment that follows then applies in world space
                // either way.
                if (init.bools[0] == true) //依遮罩改變層級
                {
                    Debug.Log("init.position : " + init.position.toVector3(),Obj);
                    Debug.Log("Obj.transform.position_1 : " + Obj.transform.position, Obj);
                    if (Obj.transform.parent != this.canvas.transform)
                    {
                        Obj.transform.SetParent(this.canvas.transform, true);
                    }
                }
                Obj.transform.position = init.position.toVector3();
                break;
            case "rotation":
                if (init.rotation == null || init.Identify == null)
                {
                    return false;
                }
                GetGoByJsonInit(init).transform.rotation = init.rotation.toQuaternion();
                break;
            case "orientation":
                if (init.position == null || init.Identify == null)
                {
                    return false;
                }
                GetGoByJsonInit(init).transform.LookAt(init.position.toVector3());
                break;
            case "propertymorph":
                if (init.Identify == null || init.floats == null)
                {
                    return false;
                }
                // Applies the floats through MegaMorph.SetPercent(int, float), found through the
                // same cached lookup that parsePropertyTo's "morph" case uses.
                AMTween.SetMorph(getCMP(GetGoByJsonInit(init), "MegaMorph"),
                                 getMethodInfo(init.Identify, "MegaMorph", "SetPercent", new string[] { "System.Int32", "System.Single" }),
                                 init.floats);
                break;
            case "propertyint":
                // Int, long and double values are boxed value types, so they never fail the null
                // check in setInitialValueForProperty.
                if (false == setInitialValueForProperty(init, init._int))
                {
                    return false;
                }
                break;
            case "propertylong":
                if (false == setInitialValueForProperty(init, init._long))
                {
                    return false;
                }
                break;
            case "propertyfloat":
                if (init.floats == null || init.floats.Length <= 0)
                {
                    return false;
                }
                if (false == setInitialValueForProperty(init, init.floats[0]))
                {
                    return false;
                }
                break;
            case "propertydouble":
                if (false == setInitialValueForProperty(init, init._double))
                {
                    return false;
                }
                break;
            case "propertyvect2":
                if (init._vect2 == null)
                {
                    return false;
                }
                if (false == setInitialValueForProperty(init, init._vect2.toVector2()))
                {
                    return false;
                }
                break;
            case "propertyvect3":
                // The vector3 property value is read from init.position rather than from a
                // dedicated field.
                if (init.position == null)
                {
                    return false;
                }
                if (false == setInitialValueForProperty(init, init.position.toVector3()))
                {
                    return false;
                }
                break;
            case "propertycolor":
                if (init._color == null)
                {
                    return false;
                }
                if (false == setInitialValueForProperty(init, init._color.toColor()))
                {
                    return false;
                }
                break;
            case "propertyrect":
                if (init._rect == null)
                {
                    return false;
                }
                if (false == setInitialValueForProperty(init, init._rect.toRect()))
                {
                    return false;
                }
                break;
            case "cameraswitcher":
                if (init.strings != null && init.strings.Length > 0)
                {
                    // Each listed ID is resolved through GetGO. An ID that resolves to a
                    // placeholder has no Camera, so its slot holds null.
                    allCameras = new Camera[init.strings.Length];
                    for (int i = 0; i < init.strings.Length; i++)
                    {
                        allCameras[i] = GetGO(init.strings[i]).GetComponent<Camera>();
                    }
                }
                // With typeExtra "camera", the init's object becomes the top camera among
                // allCameras. Any other typeExtra shows a solid color instead, which requires
                // _color.
                if (init.typeExtra == "camera")
                {
                    if (init.Identify == null)
                    {
                        return false;
                    }
                    AMTween.SetTopCamera(GetGoByJsonInit(init).GetComponent<Camera>(), allCameras);
                }
                else
                {
                    if (init._color == null)
                    {
                        return false;
                    }
                    AMTween.ShowColor(init._color.toColor());
                }
                break;
            case "vertexColor":
                // Every vertex of every mesh on the object gets the same color. The meshes come
                // from sharedMesh, so the change reaches every object that shares those mesh
                // assets.
                Mesh[] meshes = GetMeshs(GetGoByJsonInit(init));
                for (int j = 0; j < meshes.Length; j++)
                {
                    Color[] r = new Color[meshes[j].vertexCount];
                    for (int x = 0; x < meshes[j].vertexCount; x++)
                    {
                        r[x] = init._color.toColor();
                    }
                    meshes[j].colors = r;
                }
                break;
            case "audio":
                // Places the audio object and makes sure it has an AudioSource; getCMP adds one if
                // missing, so later playaudio actions find it.
                GameObject go = GetGoByJsonInit(init);
                go.transform.position = init.position.toVector3();
                getCMP(go, "AudioSource");
                break;

            // These types need no initial value because their setup happens in the matching
            // actions. They are still accepted, so they do not count as errors.
            case "Dialog":
                break;

            case "BlackPanel":
                break;

            case "cameraFOV":
                break;

            default:
                Debug.LogWarning("Animator: Error parsing initial value type '" + init.type + "'");
                return false;
        }

        return true;
    }

    /// <summary>
    /// Both helpers resolve the entry's Identify string through GetGO.
    /// </summary>
    private GameObject GetGoByJsonInit(JSONInit iJsonInit)
    {
        return GetGO(iJsonInit.Identify);
    }

    private GameObject GetGoByJsonAction(JSONAction iJsonAct)
    {
        return GetGO(iJsonAct.Identify);
    }

    // Get Material by .Name
    public Material getMaterial(string name)
    {
        // Asset lookups go through StoryPlayModule's registries. A name that is not registered
        // yields null.
        Material mat;

        return (m_storyPlayModule.GetMat(name, out mat)) ? mat : null;
    }

    public Sprite getSprite(string name)
    {
        Sprite spr;

        return (m_storyPlayModule.GetSpr(name, out spr)) ? spr : null;
    }

    public AudioClip getAudioClip(string name)
    {
        AudioClip audio;

        return (m_storyPlayModule.GetAudioClip(name, out audio)) ? audio : null;
    }

    // Get GameObject
    public GameObject GetGO(string iID)
    {
        // Resolution order: the StoryPlayModule registry (the found object is also activated),
        // then the literal "StoryCamera", then GameObject.Find, which sees only active objects. If
        // all of these fail, an empty placeholder named after the ID is created and tracked, so
        // callers always get an object. A null or empty ID is the only case that returns null.
        if (string.IsNullOrEmpty(iID))
        {
            Debug.LogError("Error parsing GameObject with null value");
            return null;
        }

        GameObject go;

        if (m_storyPlayModule.GetGO(iID, out go))//Find by Prefab CSV
        {
            go.SetActive(true);
            return go;
        }

        if (iID.Equals("StoryCamera"))//Find by Camera
        {
            return storyCamera.gameObject;
        }

        //Find by GameObj Name
        
        go = GameObject.Find(iID);

        if (!go)
        {
            Debug.LogWarning("Error parsing JSON; Could not Load GameObject ID '" + iID + "'.");

            // The placeholder lets parsing continue, but the animation acts on an empty object.
            // For example, a misspelled ID "Hero2" creates a new empty "Hero2".
            go = new GameObject(iID);
            m_list_createGobj.Add(go);
        }

        return go;
    }

    // Get Component
    public Component getCMP(GameObject go, string componentName)
    {
        // Returns null after a warning when either argument is null. A component that is found or
        // added is cached under "objectName.ComponentName".
        if (go == null || componentName == null)
        {
            Debug.LogWarning("Error parsing GameObject or Component with null value: " + (go != null ? go.name : "null") + ", " + componentName);
            return null;
        }

        string dictID = go.name + "." + componentName;

        if (dictComponents.ContainsKey(dictID))
        {
            return dictComponents[dictID];
        }
        else
        {
            var component = go.GetComponent(componentName);

            if (!component)
            {
                // If the object lacks the component, the type is resolved by Type.GetType first,
                // then as "UnityEngine." plus the name inside the UnityEngine assembly. For
                // example, "AudioSource" resolves to UnityEngine.AudioSource. The resolved type is
                // then added to the object.
                Type magicType = Type.GetType(componentName);

                if (magicType == null)
                {
                    magicType = Assembly.Load("UnityEngine").GetType("UnityEngine." + componentName);
                }

                component = go.AddComponent(magicType);
            }

            dictComponents.Add(dictID, component);
            return component;
        }
    }

    // Get ALL Mesh
    public Mesh[] GetMeshs(GameObject go)
    {
        // Collects only the object's own meshes, not those of its children. MeshFilter meshes come
        // first, then SkinnedMeshRenderer meshes, all as sharedMesh.
        MeshFilter[] MeshFilters = go.GetComponents<MeshFilter>();
        SkinnedMeshRenderer[] SkinnedMeshRenderers = go.GetComponents<SkinnedMeshRenderer>();
        List<Mesh> meshs = new List<Mesh>();

        int meshFiltersCount = MeshFilters != null ? MeshFilters.Length : 0;
        int SkinnedMeshRenderersCount = SkinnedMeshRenderers != null ? SkinnedMeshRenderers.Length : 0;

        for (int i = 0; i < meshFiltersCount; i++)
        {
            meshs.Add(MeshFilters[i].sharedMesh);
        }
        for (int i = 0; i < SkinnedMeshRenderersCount; i++)
        {
            meshs.Add(SkinnedMeshRenderers[i].sharedMesh);
        }
        return meshs.ToArray();
    }

    //Get MethodInfo
    private MethodInfo getMethodInfo(string goName, string componentName, string methodName, string[] typeNames)
    {
        // The object named by goName only supplies the component type on a cache miss. Type names
        // are resolved with Type.GetType, so they must be namespace-qualified, such as
        // "System.Single". With null typeNames, the lookup is by name alone.
        if (methodName == null || componentName == null)
        {
            Debug.LogWarning("Animator: Error parsing MethodInfo or Component with null value");
            return null;
        }

        string dictID = "";

        dictID = componentName + "." + methodName;

        List<Type> methodParamTypes = new List<Type>();
        {
            if (typeNames != null)
            {
                for (int i = 0; i < typeNames.Length; i++)
                {
                    dictID = dictID + "." + typeNames[i];
                }
                foreach (string typeName in typeNames)
                {
                    methodParamTypes.Add(Type.GetType(typeName));
                }
            }
        }

        if (dictMethodInfos.ContainsKey(dictID))
        {
            return dictMethodInfos[dictID];
        }
        else
        {
            MethodInfo methodInfo;
            if (typeNames == null)
            {
                methodInfo = getCMP(GetGO(goName), componentName).GetType().GetMethod(
                   methodName);
            }
            else
            {
                methodInfo = getCMP(GetGO(goName), componentName).GetType().GetMethod(
                    methodName,
                    methodParamTypes.ToArray());
            }

            // A method that cannot be found returns null without being cached, so a later call
            // searches again.
            if (methodInfo == null)
            {
                return null;
            }
            dictMethodInfos.Add(dictID, methodInfo);
            return dictMethodInfos[dictID];
        }
    }

    // Set Initial Value for a property
    private bool setInitialValueForProperty(JSONInit init, object value)
    {
        // strings[0] is the component name and strings[1] the member name. typeExtra set exactly
        // to "fieldInfo" writes a field; any other value writes a property. The boxed value must
        // match the member's type, for example a float for a float field.
        if (init.Identify == null || value == null || init.strings == null || init.strings.Length < 2 || init.typeExtra == null)
        {
            return false;
        }

        // The spelling compared here is "fieldInfo", while setupHashFieldOrPropertyInfo for
        // actions compares "fieldinfo".
        if (init.typeExtra == "fieldInfo")
            getFieldInfo(init.Identify, init.strings[0], init.strings[1]).
                SetValue(getCMP(GetGoByJsonInit(init), init.strings[0]), value);
        else
            getPropertyInfo(init.Identify, init.strings[0], init.strings[1]).
                SetValue(getCMP(GetGoByJsonInit(init), init.strings[0]), value, null);

        return true;
    }

    // Get FieldInfo
    private FieldInfo getFieldInfo(string iGoID, string componentName, string fieldName)
    {
        // GetField searches public instance fields only. Its result is cached even when it is
        // null, so a missing field stays null for the rest of this take.
        if (fieldName == null || componentName == null)
        {
            Debug.LogWarning("Error parsing FieldInfo or Component with null value");
            return null;
        }

        string dictID = componentName + "." + fieldName;

        if (dictFieldInfos.ContainsKey(dictID))
        {
            return dictFieldInfos[dictID];
        }
        else
        {
            dictFieldInfos.Add(dictID,
                getCMP(GetGO(iGoID), componentName).GetType().GetField(fieldName));
            return dictFieldInfos[dictID];
        }
    }

    // Get PropertyInfo
    private PropertyInfo getPropertyInfo(string iGoID, string componentName, string propertyName)
    {
        // Like getFieldInfo, a null result from GetProperty is cached under the same key form.
        if (propertyName == null || componentName == null)
        {
            Debug.LogWarning("Animator: Error parsing PropertyInfo or Component with null value");
            return null;
        }

        string dictID = componentName + "." + propertyName;

        if (dictPropertyInfos.ContainsKey(dictID))
        {
            return dictPropertyInfos[dictID];
        }
        else
        {
            dictPropertyInfos.Add(dictID,
                getCMP(GetGO(iGoID), componentName).GetType().GetProperty(propertyName));
            return dictPropertyInfos[dictID];
        }
    }

    //Animator 動畫參數

    // Animator輔助
    #region Animator方法

    /// <summary>
    /// Push物件移動
    /// </summary>
    private bool parseMoveTo(JSONAction a)
    {
        // path holds either a route or a single target. More than one point adds "path", exactly
        // one adds "position", and none fails the action. bools[0], when bools exists, becomes
        // "is_setting".
        Hashtable hash = OnHashtableSetting(a);
        hash.Add("disable", true);

        hash.Add("time", a.time);
        setupHashEase(hash, a);

        if (a.path.Length > 1)
        {
            hash.Add("path", a.getVector3Path());
        }
        else if (a.path.Length == 1)
        {
            hash.Add("position", a.path[0].toVector3());
        }
        else
        {
            Debug.LogWarning("Animator: MoveTo missing 'position' or 'path'.");
            return false;
        }

        if(a.bools != null)
        {
            hash.Add("is_setting", a.bools[0]);
        }
        AMTween.MoveTo(GetGoByJsonAction(a), hash);
        return true;
    }

    /// <summary>
    /// The two easing keys exclude each other. A non-empty customEase builds an AnimationCurve
    /// under "easecurve"; otherwise the integer easeType is cast to EaseType under "easetype".
    /// </summary>
    private void setupHashEase(Hashtable hashTable, JSONAction a)
    {
        if (a.customEase.Length > 0)
        {
            AnimationCurve customEasingCurve = AMTween.GenerateCurve(a.customEase);
            hashTable.Add("easecurve", customEasingCurve);
        }
        else
        {
            hashTable.Add("easetype", (EaseType)a.easeType);
        }
    }

    /// <summary>
    /// 播放音檔
    /// </summary>
    private bool parsePlayAudio(JSONAction a)
    {
        // Expected layout: strings[0] is the clip name or "MUTE"; bools[0] is loop and bools[1] is
        // bgm; floats hold fade-in frames, fade-out frames, max volume and min volume. Any missing
        // part fails the action.
        Hashtable hash = OnHashtableSetting(a);
        hash.Add("disable", true);

        if (a.strings.Length >= 1)
        {
            // "MUTE" sets a mute flag instead of loading a clip.
            if (a.strings[0] != "MUTE")
            {
                AudioClip audioClip = getAudioClip(a.strings[0]);

                if (!audioClip)
                {
                    Debug.LogWarning("Animator: Could not find AudioClip '" + a.strings[0] + "'. Make sure the audio file is placed in a Resources folder!");
                    return false;
                }
                hash.Add("audioclip", audioClip);
            }
            else
            {
                hash.Add("mute", true);
            }
        }
        else
        {
            Debug.LogWarning("Animator: PlayAudio missing 'audioclip' clip name.");
            return false;
        }

        if (a.bools.Length >= 2)//l:loop r:bgm
        {
            hash.Add("loop", a.bools[0]);
            hash.Add("is_bgm", a.bools[1]);
        }
        else
        {
            Debug.LogWarning("Animator: PlayAudio missing 'loop'、'is_bgm'.");
            return false;
        }

        if (a.floats.Length >= 4)
        {
            hash.Add("fadeinframe", a.floats[0]);
            hash.Add("fadeoutframe", a.floats[1]);

            float maxvolume = a.floats[2];
            float minvolume = a.floats[3];

            // For background music with both fade lengths at or below 0, a max volume of 1 or more
            // is lowered to 0.5, and a min volume at or below 0 is raised to match the max. For
            // example, floats {0, 0, 1, 0} with bools {true, true} give max 0.5 and min 0.5.
            if (a.bools.Length >= 2 && a.bools[1] && a.floats[0] <= 0f && a.floats[1] <= 0f)//修改找到兩個有淡入淡出時間且為背景音樂時做的特例(容錯)
            {
                if (maxvolume >= 1f)
                {
                    maxvolume = 0.5f;
                }
                if (minvolume <= 0f)
                {
                    minvolume = maxvolume;
                }
            }

            hash.Add("maxvolume", maxvolume);
            hash.Add("minvolume", minvolume);
            hash.Add("easetype", "linear");
        }
        else
        {
            Debug.LogWarning("Animator: PlayAudio missing 'MaxVolume' or 'MinVolume' or 'fadeInFrame' or 'fadeOutFrame'.");
            return false;
        }

        // The AudioSource comes from getCMP, which adds one to the target if it lacks one.
        AMTween.PlayAudio((AudioSource)getCMP(GetGoByJsonAction(a), "AudioSource"), hash);
        return true;
    }

    private bool parsePlayAnimation(JSONAction a)
    {
        Hashtable hash = OnHashtableSetting(a);
        hash.Add("disable", true);

        // strings[0] is the clip name, floats[0] the cross-fade length, bools[0] crossfade and an
        // optional bools[1] is_setting. Each of the first three is required.
        if (a.strings.Length >= 1)
        {
            hash.Add("animation", a.strings[0]);
        }
        else
        {
            Debug.LogWarning("Animator: PlayAnimation missing 'animation' clip name.");
            return false;
        }

        if (a.floats.Length >= 1)
        {
            hash.Add("fadeLength", a.floats[0]);
        }
        else
        {
            Debug.LogWarning("Animator: PlayAnimation missing 'wrapmode' or 'fadeLength'.");
            return false;
        }

        if (a.bools.Length >= 1)
        {
            //a.bools[0] 改採用JSON中的bool值

            hash.Add("crossfade", a.bools[0]);

            if (a.bools.Length >= 2)
            {
                hash.Add("is_setting", a.bools[1]);
            }
        }
        else
        {
            Debug.LogWarning("Animator: PlayAnimation missing 'crossfade'.");
            return false;
        }

        AMTween.PlayAnimation(GetGoByJsonAction(a), hash);
        return true;
    }

    /// <summary>
    /// 方向跟隨位移
    /// </summary>
    private bool parseLookToFollow(JSONAction a)
    {
        // strings[0] names the object to look at and is resolved through GetGO, so an unknown name
        // yields a placeholder transform. An optional path[0] adds an "endposition".
        Hashtable hash = OnHashtableSetting(a);
        hash.Add("disable", true);

        hash.Add("time", a.time);
        setupHashEase(hash, a);
        if (a.strings.Length >= 1)
        {
            hash.Add("looktarget", GetGO(a.strings[0]).transform);
        }
        else
        {
            Debug.LogWarning("Animator: LookFollow missing 'looktarget'.");
            return false;
        }

        if (a.path != null && a.path.Length >= 1)
        {
            hash.Add("endposition", a.path[0].toVector3());
        }

        AMTween.LookToFollow(GetGoByJsonAction(a), hash);
        return true;
    }

    /// <summary>
    /// 方向跟隨位移
    /// </summary>
    private bool parseLookFollow(JSONAction a)
    {
        // Same as parseLookToFollow, except that no end position is read.
        Hashtable hash = OnHashtableSetting(a);
        hash.Add("disable", true);

        hash.Add("time", a.time);
        setupHashEase(hash, a);
        if (a.strings.Length >= 1)
        {
            hash.Add("looktarget", GetGO(a.strings[0]).transform);
        }
        else
        {
            Debug.LogWarning("Animator: LookFollow missing 'looktarget'.");
            return false;
        }

        AMTween.LookFollow(GetGoByJsonAction(a), hash);
        return true;
    }

    private bool parseRotateTo(JSONAction a)
    {
        Hashtable hash = OnHashtableSetting(a);
        hash.Add("disable", true);

        hash.Add("time", a.time);
        setupHashEase(hash, a);

        // path[0] holds the target rotation as a Vector3.
        if (a.path.Length >= 1)
        {
            hash.Add("rotation", a.path[0].toVector3());
        }
        else
        {
            Debug.LogWarning("Animator: RotateTo missing 'rotation'.");
            return false;
        }

        if (a.bools != null)
        {
            hash.Add("is_setting", a.bools[0]);
        }
        AMTween.RotateTo(GetGoByJsonAction(a), hash);
        return true;
    }

    private bool parseCameraFade(JSONAction a)
    {
        // ints[0] is the fade type. ints[1] and ints[2] choose the start and end endpoints: 0
        // means a camera named in strings, and any other value means the matching colors entry.
        // For example, ints {t, 0, 1} fades from the camera in strings[0] to colors[1], and adds
        // allcameras.
        if (a.ints == null || a.ints.Length < 3)
        {
            Debug.LogWarning("Animator: CameraFade missing fade type, start or end targets.");
            return false;
        }
        if (a.strings == null || a.strings.Length < 2
                || a.colors == null || a.colors.Length < 2)
        {
            Debug.LogWarning("Animator: CameraFade missing start or end targets.");
            return false;
        }

        Hashtable hash = OnHashtableSetting(a);
        hash.Add("disable", true);

        hash.Add("time", a.time);

        setupHashEase(hash, a);

        if (a.bools != null && a.bools.Length > 0)
        {
            hash.Add("reversed", a.bools[0]);
        }
        if (a.ints[1] == 0 || a.ints[2] == 0)
        {
            hash.Add("allcameras", allCameras);
        }
        if (a.stringsExtra != null && a.stringsExtra.Length > 0)
        {
            // The optional texture is loaded from the Resources path "Animator/" followed by
            // stringsExtra[0].
            hash.Add("texture", (Texture2D)Resources.Load("Animator/" + a.stringsExtra[0]));
        }
        if (a.ints[1] == 0)
        {
            hash.Add("camera1", GetGO(a.strings[0]).GetComponent<Camera>());
        }
        else
        {
            hash.Add("color1", a.colors[0].toColor());
        }
        if (a.ints[2] == 0)
        {
            hash.Add("camera2", GetGO(a.strings[1]).GetComponent<Camera>());
        }
        else
        {
            hash.Add("color2", a.colors[1].toColor());
        }

        float[] advFade = a.floats;

        if (advFade == null)
        {
            advFade = new float[0];
        }

        // A null floats array is replaced with an empty array before the call. bools[1] is passed
        // as the second argument and defaults to false when absent.
        AMTween.CameraFade(
            a.ints[0],
            (a.bools == null || a.bools.Length < 2) ? false : a.bools[1],
            advFade,
            hash
        );
        return true;
    }

    private bool parseText(JSONAction a)
    {
        // Expected layout: strings[0] content, ints[0] font size, ints[1] style, colors[0],
        // path[0] position and vect2s[0] size.
        if (a.strings == null || a.strings[0] == String.Empty)
        {
            return false;
        }
        Hashtable hash = OnHashtableSetting(a);
        hash.Add("disable", true);

        hash.Add("time", a.time);
        hash.Add("content", a.strings[0]);
        hash.Add("fontSize", a.ints[0]);
        hash.Add("style", a.ints[1]);
        hash.Add("color", a.colors[0].toColor());
        hash.Add("position", a.path[0].toVector3());
        hash.Add("sizeDelta", a.vect2s[0].toVector2());
        // Transform.Find looks under the canvas for an object named by a.Asset. If one exists it
        // is reused; otherwise a bottom-centre-anchored Text using the built-in Arial font is
        // created under that name, so later Text actions with the same Asset find it.
        Transform fullscreen_Tf = canvas.transform.Find(a.Asset);
        Text _Text;
        if (!fullscreen_Tf)
        {
            _Text = new GameObject(a.Asset).AddComponent<Text>();
            _Text.font = Resources.GetBuiltinResource(typeof(Font), "Arial.ttf") as Font;
            _Text.transform.SetParent(canvas.transform);
            _Text.alignment = TextAnchor.MiddleCenter;
            _Text.rectTransform.anchorMax = new Vector2(0.5f, 0f);
            _Text.rectTransform.anchorMin = new Vector2(0.5f, 0f);
        }
        else
        {
            _Text = fullscreen_Tf.GetComponent<Text>();
        }

        AMTween.PlayText(hash, canvas, _Text);
        return true;
    }

    private bool parseVertexColor(JSONAction a)
    {
        if (a.colors == null)
        {
            return false;
        }

        // Tweens the mesh vertex colors from colors[0] to colors[1].
        Hashtable hash = OnHashtableSetting(a);
        hash.Add("disable", true);

        hash.Add("time", a.time);
        hash.Add("from", a.colors[0].toColor());
        hash.Add("to", a.colors[1].toColor());
        setupHashEase(hash, a);

        AMTween.PlayVertexColor(GetGoByJsonAction(a), hash);
        return true;
    }

    /// <summary>
    /// 播放對話訊息
    /// </summary>
    private bool parseDialog(JSONAction a)
    {
        //創建
        Hashtable hash = OnHashtableSetting(a);
        // Expected layout: strings 0 to 2 are content and the two speaker names; bools 0 to 2 are
        // speaker A active, speaker B active and isActive; ints 0 to 2 are font size, style and
        // anchor; colors[0] is the text color.
        hash.Add("disable", true);
        hash.Add("time", a.time);

        string parseContent = a.strings[0];
        if (m_storyPlayModule.IsOnTutorial())
        {
            parseContent = m_storyPlayModule.GetTutorialText();
            // StoryPlayModule receives this Hashtable before the keys below are added. Hashtable
            // is a reference type, so it sees every key added afterwards.
            m_storyPlayModule.SetDialogHash(hash);
        }
        // The content and speaker names pass through LanguageModule before display. In the
        // tutorial, the content comes from GetTutorialText instead of strings[0].
        hash.Add("content", m_languageModule.ConvertToTargetLanguage(parseContent));
        hash.Add("speakerA", m_languageModule.ConvertToTargetLanguage(a.strings[1]));
        hash.Add("speakerB", m_languageModule.ConvertToTargetLanguage(a.strings[2]));
        hash.Add("isAspeak", a.bools[0]);
        hash.Add("isBspeak", a.bools[1]);
        hash.Add("fontSize", a.ints[0]);
        hash.Add("style", a.ints[1]);
        hash.Add("anchor", a.ints[2]);
        hash.Add("color", a.colors[0].toColor());
        hash.Add("isActive", a.bools[2]);

        // The dialog object is resolved only on the first Dialog action. It is moved under the
        // canvas at local zero only when it is not already the canvas's child. The iPhone X
        // adjustment and the skip-button move happen only inside that branch.
        if (DialogObj == null)
        {
            DialogObj = GetGoByJsonAction(a);
            if (DialogObj.transform.parent != this.canvas.transform)
            {
                DialogObj.transform.SetParent(this.canvas.transform, false);
                DialogObj.transform.localPosition = Vector3.zero;

                if (TeldatiaDefineStatic.IsiPhoneXMode)
                {
                    Singleton<UIPrefabCreatorModule>.Ins.iPhoneX_Style_ScreenPush(DialogObj.transform.Find("root").gameObject);
                }
                
                if (m_storyPlayModule.IsShowSkipBtn())
                {
                    m_skip_UIComp.transform.SetParent(DialogObj.transform.Find("BackGround_FullScreen/SkipRoot"), false);
                }
            }
        }
        // The prefab must contain root/DialogSpr/DialogText, root/speakerASpr/speakerAName and
        // root/speakerBSpr/speakerBName. A missing child makes Find return null, and the exception
        // that follows is caught and reported as a failed action.
        try
        {
            GameObject DialogRoot = DialogObj.transform.Find("root/DialogSpr").gameObject;
            Text DialogText = DialogRoot.transform.Find("DialogText").GetComponent<Text>();
            // The dialog text is cleared before playback starts, so text from a previous line does
            // not show.
            DialogText.text = String.Empty;

            GameObject DialogRootA = DialogObj.transform.Find("root/speakerASpr").gameObject;
            Text DialogAText = DialogRootA.transform.Find("speakerAName").GetComponent<Text>();

            GameObject DialogRootB = DialogObj.transform.Find("root/speakerBSpr").gameObject;
            Text DialogBText = DialogRootB.transform.Find("speakerBName").GetComponent<Text>();



            // The indexer assignment replaces any existing keys with these object references,
            // unlike Add, which would throw on a duplicate key.
            hash["DialogRootObj"] = DialogObj.transform.Find("root").gameObject;
            hash["DialogText"] = DialogText;
            hash["SpeakAspr"] = DialogRootA;
            hash["speakerAName"] = DialogAText;
            hash["SpeakBspr"] = DialogRootB;
            hash["speakerBName"] = DialogBText;


            //初始化開始對話--
            AMTween.PlayDialog(hash, DialogObj);
            return true;
        }
        catch
        {
            Debug.LogError("選擇的物件不符合對話框的規則,請檢查prefab.");
            return false;
        }
    }

    /// <summary>
    /// 播放黑幕
    /// </summary>
    private bool parseBlackPanel(JSONAction a)
    {
        // Uses ints[0], ints[1], colors[0] and strings[0] for font size, style, color and content.
        // Unlike parseDialog, the content is passed without language conversion.
        Hashtable hash = OnHashtableSetting(a);
        hash.Add("disable", true);
        hash.Add("time", a.time);
        hash.Add("fontSize", a.ints[0]);
        hash.Add("style", a.ints[1]);
        hash.Add("color", a.colors[0].toColor());

        string parseContent = a.strings[0];
        if (m_storyPlayModule.IsOnTutorial())
        {
            parseContent = m_storyPlayModule.GetTutorialText();
            m_storyPlayModule.SetDialogHash(hash);
        }

        hash.Add("content", parseContent);
        // With no bools, all three flags are false. With exactly one bool, only isFullScreenDark
        // is read and both fade flags are false. Otherwise bools[1] and bools[2] set fade in and
        // fade out.
        bool HasBoolArr = a.bools == null ? false : true;

        hash.Add("isFullScreenDark", HasBoolArr == false ? false : a.bools[0]);
        hash.Add("isFadeIn", HasBoolArr == false || a.bools.Length == 1 ? false : a.bools[1]);
        hash.Add("isFadeOut", HasBoolArr == false || a.bools.Length == 1 ? false : a.bools[2]);

        // Resolved once. If the panel has no parent, it is placed under the canvas at local z 896
        // and its FilmEffectPanel and FullScreenDarkness children and their text and image are
        // cached.
        if (m_blakcPanel == null)
        {
            m_blakcPanel = GetGoByJsonAction(a);
            var BlackPanel_Tf = m_blakcPanel.transform;
            if (BlackPanel_Tf.parent == null)
            {
                BlackPanel_Tf.SetParent(this.canvas.transform, false);
                BlackPanel_Tf.localPosition = new Vector3(0, 0, 896f);
                m_DialogPanelObj = BlackPanel_Tf.Find("FilmEffectPanel").gameObject;
                m_FullScreenBlack = BlackPanel_Tf.Find("FullScreenDarkness").gameObject;
                m_txt_FilmEffectPanel = m_DialogPanelObj.transform.Find("FilmEffect_Text").GetComponent<Text>();
                m_txt_FullScreenDarkness = m_FullScreenBlack.transform.Find("Darkness_Text").GetComponent<Text>();
                m_blackPaneImage = m_FullScreenBlack.transform.Find("Panel_fullScreen").GetComponent<Image>();
            }
        }

        hash["FilmEffectPanel"] = m_DialogPanelObj;
        hash["FullScreenDarkness"] = m_FullScreenBlack;
        hash["blackPanelImage"] = m_blackPaneImage;
        // The full-screen darkness text is used when isFullScreenDark is true, and the film-effect
        // text otherwise.
        hash["Text"] = ((bool)hash["isFullScreenDark"] == true) ? m_txt_FullScreenDarkness : m_txt_FilmEffectPanel;

        // Fade in wins when both flags are set and runs from 0 to 1. Fade out runs from 1 to 0.
        // With neither flag set, no range or easing keys are added.
        if ((bool)hash["isFadeIn"] == true)
        {
            hash["from"] = 0f;
            hash["to"] = 1f;

            setupHashEase(hash, a);
        }
        else if ((bool)hash["isFadeOut"] == true)
        {
            hash["from"] = 1f;
            hash["to"] = 0f;

            setupHashEase(hash, a);
        }

        AMTween.PlayBlackPanel(hash, m_blakcPanel);
        return true;
    }

    private bool parseInvokeMethod(JSONAction a)
    {
        // strings[0] is the component name and strings[1] the method name. The MethodInfo type
        // comes from the object named by a.Asset, while the call targets the component on the
        // object named by a.Identify.
        if (a.strings == null || a.strings.Length < 2)
        {
            Debug.LogWarning("Animator: SendMessage missing Component or MethodInfo Name.");
            return false;
        }

        Hashtable hash = OnHashtableSetting(a);
        hash.Add("disable", true);

        hash.Add("methodinfo", getMethodInfo(a.Asset, a.strings[0], a.strings[1], null));

        if (a.eventParams != null && a.eventParams.Length > 0)
        {
            object[] eventParamsObject = new object[a.eventParams.Length];

            // Each event parameter is converted with toObject, in order, to build the argument
            // array.
            for (int i = 0; i < a.eventParams.Length; i++)
            {
                eventParamsObject[i] = a.eventParams[i].toObject();
            }
            if (eventParamsObject.Length <= 0)
            {
                eventParamsObject = null;
            }
            hash.Add("parameters", eventParamsObject);
        }

        AMTween.InvokeMethod(getCMP(GetGoByJsonAction(a), a.strings[0]), hash);
        return true;
    }

    private bool parseSendMessage(JSONAction a)
    {
        if (a.strings == null || a.strings.Length < 1)
        {
            Debug.LogWarning("Animator: SendMessage missing Method Name.");
            return false;
        }

        Hashtable hash = OnHashtableSetting(a);
        hash.Add("disable", true);

        // Only strings[0], the method name, and the first event parameter are passed on. Any
        // further parameters are ignored.
        hash.Add("methodname", a.strings[0]);

        if (a.eventParams != null && a.eventParams.Length > 0)
        {
            hash.Add("parameter", a.eventParams[0].toObject());
        }

        AMTween.SendMessage(GetGoByJsonAction(a), hash);
        return true;
    }

    private bool parsePropertyTo(JSONAction a)
    {
        Hashtable hash = OnHashtableSetting(a);
        hash.Add("disable", true);

        hash.Add("time", a.time);
        setupHashEase(hash, a);

        // strings[0] is the component name and strings[1] the value kind. For every kind except
        // "morph", strings[2] = "fieldinfo" selects a field (anything else selects a property) and
        // strings[3] names the member.
        if (a.strings == null || a.strings.Length < 2)
        {
            Debug.LogWarning("Animator: PropertyTo missing Component or property type.");
            return false;
        }

        string componentName = a.strings[0];
        bool missingToOrFromTarget = false;

        switch (a.strings[1])
        {
            case "morph":
                // Morph tweens the float arrays from floats to floatsExtra through
                // MegaMorph.SetPercent, instead of a field or property.
                if (a.floats == null || a.floatsExtra == null) { missingToOrFromTarget = true; }

                hash.Add("methodtype", "morph");
                hash.Add("methodinfo",
                    getMethodInfo(a.Asset, "MegaMorph", "SetPercent", new string[] { "System.Int32", "System.Single" }));
                hash.Add("from", a.floats);
                hash.Add("to", a.floatsExtra);
                break;
            case "integer":
                if (a.ints == null || a.ints.Length < 2) { missingToOrFromTarget = true; break; }

                hash.Add("from", a.ints[0]);
                hash.Add("to", a.ints[1]);
                // If fewer than four strings are present, the helper only logs a warning and adds
                // no member key. The action still returns true.
                setupHashFieldOrPropertyInfo(hash, a);
                break;
            case "long":
                if (a.longs == null || a.longs.Length < 2) { missingToOrFromTarget = true; break; }

                hash.Add("from", a.longs[0]);
                hash.Add("to", a.longs[1]);
                setupHashFieldOrPropertyInfo(hash, a);
                break;
            case "float":
                if (a.floats == null || a.floats.Length < 2) { missingToOrFromTarget = true; break; }

                hash.Add("from", a.floats[0]);
                hash.Add("to", a.floats[1]);
                setupHashFieldOrPropertyInfo(hash, a);
                break;
            case "double":
                if (a.doubles == null || a.doubles.Length < 2) { missingToOrFromTarget = true; break; }

                hash.Add("from", a.doubles[0]);
                hash.Add("to", a.doubles[1]);
                setupHashFieldOrPropertyInfo(hash, a);
                break;
            case "vector2":
                if (a.vect2s == null || a.vect2s.Length < 2) { missingToOrFromTarget = true; break; }

                hash.Add("from", a.vect2s[0].toVector2());
                hash.Add("to", a.vect2s[1].toVector2());
                setupHashFieldOrPropertyInfo(hash, a);
                break;
            case "vector3":
                if (a.path == null || a.path.Length < 2) { missingToOrFromTarget = true; break; }

                hash.Add("from", a.path[0].toVector3());
                hash.Add("to", a.path[1].toVector3());
                setupHashFieldOrPropertyInfo(hash, a);
                break;
            case "color":
                if (a.colors == null || a.colors.Length < 2) { missingToOrFromTarget = true; break; }

                hash.Add("from", a.colors[0].toColor());
                hash.Add("to", a.colors[1].toColor());
                setupHashFieldOrPropertyInfo(hash, a);
                break;
            case "rect":
                if (a.rects == null || a.rects.Length < 2) { missingToOrFromTarget = true; break; }

                hash.Add("from", a.rects[0].toRect());
                hash.Add("to", a.rects[1].toRect());
                setupHashFieldOrPropertyInfo(hash, a);
                break;
            default:
                Debug.LogWarning("Animator: PropertyTo unknown property type '" + a.strings[1] + "'.");
                return false;
        }

        // A kind whose from or to values are missing is reported and fails here, after the switch.
        if (missingToOrFromTarget)
        {
            Debug.LogWarning("Animator: PropertyTo missing 'to' or 'from' targets.");
            return false;
        }

        AMTween.PropertyTo(getCMP(GetGoByJsonAction(a), componentName), hash);
        return true;
    }

    private bool parseStoryCameraFOV(JSONAction iJson_CameraFovAction)
    {
        // Tweens the story camera's field of view to floats[0]. An optional bools[0] becomes
        // "is_setting".
        Hashtable hash = OnHashtableSetting(iJson_CameraFovAction);

        GameObject storyCaera_GObj = storyCamera.gameObject;

        hash.Add("disable", true);
        hash.Add("time", iJson_CameraFovAction.time);
        hash.Add("StoryCamera", storyCaera_GObj.GetComponent<Camera>());
        hash.Add("CameraFOV", iJson_CameraFovAction.floats[0]);

        if(iJson_CameraFovAction.bools != null)
        {
            hash.Add("is_setting", iJson_CameraFovAction.bools[0]);
        }

        AMTween.PlayStoryCameraFOV(hash, storyCaera_GObj);
        return true;
    }

    /// <summary>
    /// Every action hash starts with the story block and the delay. Each parse method then adds
    /// "disable" set to true and its own keys.
    /// </summary>
    private Hashtable OnHashtableSetting(JSONAction iAction)
    {
        Hashtable hash = new Hashtable();
        hash.Add("story_block", iAction.StoryBlock);
        hash.Add("delay", iAction.delay);
        return hash;
    }
    /// <summary>
    /// Expects strings[0] component, strings[2] member kind and strings[3] member name. The lookup
    /// uses the object named by a.Asset.
    /// </summary>
    private void setupHashFieldOrPropertyInfo(Hashtable hash, JSONAction a)
    {
        if (a.strings.Length < 4)
        {
            Debug.LogWarning("Animator: PropertyTo missing Component or property type.");
            return;
        }
        if (a.strings[2] == "fieldinfo")
        {
            hash.Add("fieldinfo", getFieldInfo(a.Asset, a.strings[0], a.strings[3]));
        }
        else
        {
            hash.Add("propertyinfo", getPropertyInfo(a.Asset, a.strings[0], a.strings[3]));
        }
    }

    #endregion

    /// <summary>
    /// Stops the running "Dialog" tween on the dialog object and replays it with the new hash.
    /// DialogObj must have been set by an earlier Dialog action.
    /// </summary>
    public void RestDialogMessage(Hashtable iNewDialogHash)
    {
        AMTween.Stop(DialogObj, "Dialog");
        AMTween.PlayDialog(iNewDialogHash, DialogObj);
    }

    /// <summary>
    /// Same as RestDialogMessage, but for the black panel and its "BlackPanel" tween.
    /// </summary>
    public void RestBlackPanelMessage(Hashtable iBlackPaneHash)
    {
        AMTween.Stop(m_blakcPanel, "BlackPanel");
        AMTween.PlayBlackPanel(iBlackPaneHash, m_blakcPanel);
    }

    /// <summary>
    /// Caches the singleton modules, then signals the DataModuleBase completion callback if one was
    /// set.
    /// </summary>
    private void Start()
    {
        m_storyPlayModule = Singleton<StoryPlayModule>.Ins;
        m_languageModule = Singleton<LanguageModule>.Ins;
        if (this.InitComplete_OutCallBack != null)
        {
            InitComplete_OutCallBack();
        }
    }


    /// <summary>
    /// Does nothing for this module.
    /// </summary>
    public override void OnDataModuleMessage(params object[] iObjects)
    {
        
    }

    /// <summary>
    /// Does nothing for this module.
    /// </summary>
    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {
        
    }
}
