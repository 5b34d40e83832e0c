// Stand-in for the Animator Timeline plugin's runtime (AMTween): each Play*/MoveTo/... call puts one tween
// component on its target, which waits its "delay" and then runs for its "time" seconds over the engine's frame
// clock (Time.deltaTime), eased by "easetype" or "easecurve". It lives in the game because it reports to the
// game's StoryPlayModule: a tween with "story_block" is cached in that block, a tween with "disable" waits until
// its block or the whole list is started, and when every counted tween has finished the module is told
// (OnAutoPushStoryBlock when blocks are played one by one, TweenListPlayOver otherwise).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class AMTween : MonoBehaviour
{
    public delegate float EasingFunction(float start, float end, float value, AnimationCurve curve);

    /// <summary>
    /// Every tween that has been launched and not yet finished or disposed. StartDisabled scans it
    /// for waiting tweens, and Stop disposes all of it. It is static, so it spans every object that
    /// uses tweens.
    /// </summary>
    static readonly List<AMTween> s_tweens = new List<AMTween>();
    /// <summary>
    /// The number of counted tweens that the current list or block must finish before the story
    /// module is told. While it is 0, finishing tweens are not counted (see Update).
    /// </summary>
    static int s_targetCount;
    static int s_finishedCount;
    /// <summary>
    /// Chooses the module callback in OnAllCountedDone. SetTargetCount sets it, StartDisabled
    /// clears it, and ResetTargetCount leaves it as it is.
    /// </summary>
    static bool s_isBlockMode;

    /// <summary>
    /// One of the strings that the static API passes to Launch. OnBegin, OnFrame and OnEnd switch
    /// on it, and Stop(target, type) matches it.
    /// </summary>
    string type;
    Hashtable args;
    /// <summary>
    /// The component the call was made on (an AudioSource, a Text, or the invoke or property
    /// target). It is null for calls that are given only a GameObject.
    /// </summary>
    Component component;
    /// <summary>
    /// isRunning means started and not finished. isDone means finished or disposed, after which
    /// AwakeGameObj does nothing. isBegun means the delay has passed and OnBegin has run.
    /// </summary>
    bool isRunning;
    bool isDone;
    bool isBegun;
    /// <summary>
    /// waited counts up to delay and elapsed counts up to time, both in seconds of Time.deltaTime.
    /// </summary>
    float waited;
    float elapsed;
    float delay;
    float time;
    EasingFunction ease;
    /// <summary>
    /// When set, this replaces ease in Eased, so an "easecurve" argument takes precedence over
    /// "easetype".
    /// </summary>
    AnimationCurve easeCurve;
    // Values read when the tween starts.
    Vector3 startPosition;
    Quaternion startRotation;
    float startFloat;

    #region Static API

    /// <summary>
    /// Each of these only adds a tween of its type to the target; OnBegin and OnFrame show which
    /// args keys each type reads.
    /// </summary>
    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "moveto", args, null); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotateto", args, null); }
    public static void LookFollow(GameObject target, Hashtable args) { Launch(target, "lookfollow", args, null); }
    public static void LookToFollow(GameObject target, Hashtable args) { Launch(target, "looktofollow", args, null); }
    public static void PlayAnimation(GameObject target, Hashtable args) { Launch(target, "playanimation", args, null); }
    /// <summary>
    /// The tween is added to the source's own GameObject and keeps the source as its component.
    /// </summary>
    public static void PlayAudio(AudioSource audioSource, Hashtable args) { Launch(audioSource.gameObject, "playaudio", args, audioSource); }
    public static void PlayVertexColor(GameObject target, Hashtable args) { Launch(target, "VertexColor", args, null); }
    public static void PlayDialog(Hashtable args, GameObject target) { Launch(target, "Dialog", args, null); }
    public static void PlayBlackPanel(Hashtable args, GameObject target) { Launch(target, "BlackPanel", args, null); }
    public static void PlayStoryCameraFOV(Hashtable args, GameObject target) { Launch(target, "StoryCameraFOV", args, null); }
    public static void InvokeMethod(Component target, Hashtable args) { Launch(target.gameObject, "invokemethod", args, target); }
    public static void SendMessage(GameObject target, Hashtable args) { Launch(target, "sendmessage", args, null); }
    public static void PropertyTo(Component target, Hashtable args) { Launch(target.gameObject, "propertyto", args, target); }

    public static void PlayText(Hashtable args, Canvas canvas, Text text)
    {
        Launch(text.gameObject, "Text", args, text);
    }

    /// <summary>
    /// A camera fade: nothing is drawn on this host, so it is a timed step that ends with the end camera
    /// (camera2) enabled and the other listed cameras disabled.
    /// </summary>
    public static void CameraFade(int fadeType, bool isReversed, float[] parameters, Hashtable args)
    {
        // A GameObject named AMCameraFade is reused if one exists, so repeated fades share one
        // holder, each with its own tween component.
        GameObject holder = GameObject.Find("AMCameraFade");
        if (holder == null)
            holder = new GameObject("AMCameraFade");
        Launch(holder, "camerafade", args, null);
    }

    /// <summary>Sets each morph channel i to percent values[i].</summary>
    public static void SetMorph(Component megaMorph, MethodInfo setPercent, float[] values)
    {
        // The channel index i is passed as an int and the percent as a float to the reflected
        // method.
        for (int i = 0; i < values.Length; i++)
            setPercent.Invoke(megaMorph, new object[] { i, values[i] });
    }

    /// <summary>Enables the camera and disables the other listed ones.</summary>
    public static void SetTopCamera(Camera top, Camera[] allCameras)
    {
        // The other cameras are disabled before top is enabled, so top ends enabled even when it
        // is in the list itself.
        if (allCameras != null)
        {
            foreach (Camera c in allCameras)
            {
                if (c != null && c != top)
                    c.enabled = false;
            }
        }
        if (top != null)
            top.enabled = true;
    }

    /// <summary>Shows a plain colour in place of a camera: the fade holder's colour.</summary>
    public static void ShowColor(Color color)
    {
        s_shownColor = color;
    }

    static Color s_shownColor;

    /// <summary>Starts every tween that waits to be started (the list is played as a whole).</summary>
    public static void StartDisabled()
    {
        // A whole-list start turns block mode off and restarts both counters from zero before the
        // waiting tweens are counted.
        s_isBlockMode = false;
        s_finishedCount = 0;
        s_targetCount = 0;
        foreach (AMTween tween in s_tweens.ToArray())
        {
            // Only waiting tweens qualify, meaning those launched with "disable" that have neither
            // started nor finished. Tweens that are already running are not restarted or counted.
            if (tween && !tween.isRunning && !tween.isDone)
            {
                tween.AwakeGameObj();
                if (tween.IsCount())
                    s_targetCount++;
            }
        }
        // With nothing counted, no tween can ever reach the target, so the module is told at once.
        if (s_targetCount == 0)
            OnAllCountedDone();
    }

    /// <summary>Blocks are played one by one: the started block has this many counted tweens.</summary>
    public static void SetTargetCount(int count)
    {
        // Here the count comes from the caller rather than from the tweens, and this method starts
        // no tween itself.
        s_isBlockMode = true;
        s_finishedCount = 0;
        s_targetCount = count;
        // This is the same zero case as in StartDisabled: an empty block completes immediately.
        if (s_targetCount == 0)
            OnAllCountedDone();
    }

    public static void ResetTargetCount()
    {
        // With the target at 0, finishing tweens are no longer counted, so Update never reaches
        // OnAllCountedDone.
        s_targetCount = 0;
        s_finishedCount = 0;
    }

    /// <summary>Stops and removes every tween.</summary>
    public static void Stop()
    {
        // Dispose removes each tween from s_tweens, so a copy is walked. The Clear then also drops
        // entries whose component was already destroyed.
        foreach (AMTween tween in s_tweens.ToArray())
        {
            if (tween)
                tween.Dispose();
        }
        s_tweens.Clear();
        ResetTargetCount();
    }

    /// <summary>Stops and removes the tweens of this type on the object.</summary>
    public static void Stop(GameObject target, string type)
    {
        if (target == null)
            return;
        // Every matching tween on the object is disposed, whether it is waiting, delayed or
        // running; tweens of other types stay.
        foreach (AMTween tween in target.GetComponents<AMTween>())
        {
            if (tween.type == type)
                tween.Dispose();
        }
    }

    /// <summary>A curve from 4 floats a keyframe: time, value, in tangent, out tangent.</summary>
    public static AnimationCurve GenerateCurve(float[] customEase)
    {
        // Integer division drops a trailing partial group: 10 floats give 2 keyframes, and the
        // last 2 floats are ignored.
        Keyframe[] frames = new Keyframe[customEase.Length / 4];
        for (int i = 0; i < frames.Length; i++)
            frames[i] = new Keyframe(customEase[i * 4], customEase[i * 4 + 1], customEase[i * 4 + 2], customEase[i * 4 + 3]);
        return new AnimationCurve(frames);
    }

    public static EasingFunction GetEasingFunction(EaseType easeType)
    {
        // The curve argument of the returned delegate is ignored, and the result maps value
        // through the ease before scaling it. For example, start 2, end 6, easeInQuad and value
        // 0.5 give 2 + 4 * 0.25 = 3.
        Func<float, float> f = EaseCurve(easeType);
        return (start, end, value, curve) => start + (end - start) * f(value);
    }

    #endregion

    #region Tween instance

    static void Launch(GameObject target, string type, Hashtable args, Component component)
    {
        // A new component is added on each call, so several tweens, even of the same type, can run
        // on one object at once.
        AMTween tween = target.AddComponent<AMTween>();
        tween.type = type;
        tween.args = args;
        tween.component = component;
        // A missing delay or time defaults to 0, and a time of 0 makes the tween finish on its
        // first frame after the delay.
        tween.delay = args.Contains("delay") ? Convert.ToSingle(args["delay"]) : 0f;
        tween.time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 0f;
        tween.easeCurve = args["easecurve"] as AnimationCurve;
        EaseType easeType = EaseType.linear;
        // easetype may be the enum or its name. A name that is not in EaseType makes Enum.Parse
        // throw ArgumentException, and a missing key keeps linear.
        if (args["easetype"] is EaseType e)
            easeType = e;
        else if (args["easetype"] is string name)
            easeType = (EaseType)Enum.Parse(typeof(EaseType), name);
        tween.ease = GetEasingFunction(easeType);
        s_tweens.Add(tween);

        // The story module is handed the tween before it is either started or left waiting, so a
        // block can hold tweens that have not started yet.
        if (args.Contains("story_block") && Singleton<StoryPlayModule>.isSingletonExist())
            Singleton<StoryPlayModule>.Ins.OnCacheStoryBlockSetting(args, tween);

        // Without "disable", the tween starts now. With it, the tween waits until StartDisabled or
        // another caller runs AwakeGameObj.
        bool waitForStart = args.Contains("disable") && (bool)args["disable"];
        if (!waitForStart)
            tween.AwakeGameObj();
    }

    /// <summary>Starts the tween (its delay begins now).</summary>
    public void AwakeGameObj()
    {
        // A finished or disposed tween can't be restarted. Calling this on a running tween resets
        // its delay and progress to zero.
        if (isDone)
            return;
        isRunning = true;
        isBegun = false;
        waited = 0f;
        elapsed = 0f;
    }

    /// <summary>Counted tweens are the ones that take part in the take (not initial settings).</summary>
    public bool IsCount()
    {
        // Only an explicit true "is_setting" excludes a tween; a missing key means the tween is
        // counted.
        return !(args.Contains("is_setting") && (bool)args["is_setting"]);
    }

    /// <summary>A dialog tween that hides the dialog box closes the dialogue.</summary>
    public bool IsCloseDialogue()
    {
        // A missing isActive, or an isActive of true, gives false.
        return type == "Dialog" && args.Contains("isActive") && !(bool)args["isActive"];
    }

    /// <summary>Stops the tween and removes it from its object.</summary>
    public void Dispose()
    {
        // The flags stop Update for the rest of the frame, because Unity only removes the
        // component after the current update loop.
        isRunning = false;
        isDone = true;
        s_tweens.Remove(this);
        Destroy(this);
    }

    void Update()
    {
        if (!isRunning || isDone)
            return;
        float dt = Time.deltaTime;
        // Before the tween begins, only the delay is counted.
        if (!isBegun)
        {
            waited += dt;
            if (waited < delay)
                return;
            // The overshoot past the delay is carried into the first frame's progress. With a
            // delay of 0.5 and frames of 0.2 s, waited goes 0.2, 0.4, 0.6, so OnBegin runs on the
            // third frame and elapsed starts at 0.1.
            dt = waited - delay;
            isBegun = true;
            OnBegin();
        }
        elapsed += dt;
        // With time 2 and elapsed 0.1, t is 0.05. Clamping keeps a late frame from passing 1, and
        // a time of 0 or less jumps straight to 1.
        float t = time <= 0f ? 1f : Mathf.Clamp01(elapsed / time);
        OnFrame(t);
        // Once done is set, Update returns early, so OnEnd and the count run once per tween.
        if (t >= 1f)
        {
            isRunning = false;
            isDone = true;
            OnEnd();
            // The tween is removed from the list here, so StartDisabled and Stop no longer see it.
            s_tweens.Remove(this);
            // This is read before Destroy, which only takes effect after the current update loop.
            bool counted = IsCount();
            Destroy(this);
            // Nothing is counted while no target is set. The equality check fires OnAllCountedDone
            // once, when the last counted tween finishes, for example the third of a target of 3.
            if (counted && s_targetCount > 0)
            {
                s_finishedCount++;
                if (s_finishedCount == s_targetCount)
                    OnAllCountedDone();
            }
        }
    }

    static void OnAllCountedDone()
    {
        // Without a story module, completion is dropped silently.
        if (!Singleton<StoryPlayModule>.isSingletonExist())
            return;
        if (s_isBlockMode)
            Singleton<StoryPlayModule>.Ins.OnAutoPushStoryBlock();
        else
            Singleton<StoryPlayModule>.Ins.TweenListPlayOver();
    }

    float Eased(float from, float to, float t)
    {
        // With a curve, going from 0.2 to 1 where the curve gives 0.5 yields 0.6.
        if (easeCurve != null)
            return from + (to - from) * easeCurve.Evaluate(t);
        return ease(from, to, t, null);
    }

    float EasedT(float t)
    {
        return Eased(0f, 1f, t);
    }

    /// <summary>Reads start values and does what happens once, at the tween's start.</summary>
    void OnBegin()
    {
        // These are read after the delay rather than at launch, so a moveto or rotateto starts
        // from wherever the object is when its delay ends.
        startPosition = transform.position;
        startRotation = transform.rotation;
        switch (type)
        {
            case "playanimation":
                Animation anim = GetComponent<Animation>();
                if (anim != null)
                {
                    // Nothing is drawn here, so a cross-fade is a plain switch to the clip.
                    anim.Play((string)args["animation"]);
                }
                break;
            case "playaudio":
                AudioSource source = (AudioSource)component;
                // Any "mute" key, whatever its value, stops the source and skips setting the clip.
                if (args.Contains("mute"))
                {
                    source.Stop();
                    break;
                }
                source.clip = (AudioClip)args["audioclip"];
                // Outside mute, playaudio needs audioclip, loop and maxvolume in args with these
                // types.
                source.loop = (bool)args["loop"];
                source.volume = Convert.ToSingle(args["maxvolume"]);
                source.Play();
                break;
            case "Text":
                // The text object is shown, and every listed key must be present with the type it
                // is cast to.
                Text text = (Text)component;
                text.gameObject.SetActive(true);
                text.text = (string)args["content"];
                text.fontSize = Convert.ToInt32(args["fontSize"]);
                text.fontStyle = (FontStyle)Convert.ToInt32(args["style"]);
                text.color = (Color)args["color"];
                text.rectTransform.anchoredPosition = (Vector3)args["position"];
                text.rectTransform.sizeDelta = (Vector2)args["sizeDelta"];
                break;
            case "Dialog":
                ShowDialog();
                break;
            case "BlackPanel":
                ShowBlackPanel();
                break;
            case "StoryCameraFOV":
                // The FOV start is read after the delay, like the position.
                startFloat = ((Camera)args["StoryCamera"]).fieldOfView;
                break;
            case "invokemethod":
                MethodInfo method = (MethodInfo)args["methodinfo"];
                if (method != null)
                    method.Invoke(component, args["parameters"] as object[]);
                break;
            case "sendmessage":
                // With "parameter", the message is sent with that one argument; otherwise it is
                // sent with none.
                if (args.Contains("parameter"))
                    gameObject.SendMessage((string)args["methodname"], args["parameter"]);
                else
                    gameObject.SendMessage((string)args["methodname"]);
                break;
        }
    }

    /// <summary>Applies the tween at normalized time t (0..1).</summary>
    void OnFrame(float t)
    {
        switch (type)
        {
            case "moveto":
                // A path overrides "position", and the point comes from iTween.PointOnPath at the
                // eased fraction.
                if (args.Contains("path"))
                {
                    Vector3[] points = (Vector3[])args["path"];
                    transform.position = iTween.PointOnPath(points, EasedT(t));
                }
                else
                {
                    // The lerp is unclamped, so eases that leave 0..1 (back, elastic, spring)
                    // overshoot the end point.
                    transform.position = LerpV3(startPosition, (Vector3)args["position"], EasedT(t));
                }
                break;
            case "rotateto":
                // SlerpUnclamped lets overshooting eases turn past the target rotation, for the
                // same reason.
                transform.rotation = Quaternion.SlerpUnclamped(startRotation, Quaternion.Euler((Vector3)args["rotation"]), EasedT(t));
                break;
            case "looktofollow":
                // The target rotation is recomputed each frame from the current position, so it
                // follows the object if it also moves.
                if (args.Contains("endposition"))
                    transform.rotation = Quaternion.SlerpUnclamped(startRotation,
                        Quaternion.LookRotation((Vector3)args["endposition"] - transform.position), EasedT(t));
                break;
            case "playaudio":
                AudioSource source = (AudioSource)component;
                // Fade-out wins when both frames are set, taking the volume from maxvolume to
                // minvolume over the tween. With neither set, the volume stays where OnBegin put
                // it.
                if (args.Contains("fadeoutframe") && Convert.ToSingle(args["fadeoutframe"]) > 0f)
                    source.volume = Eased(Convert.ToSingle(args["maxvolume"]), Convert.ToSingle(args["minvolume"]), t);
                else if (args.Contains("fadeinframe") && Convert.ToSingle(args["fadeinframe"]) > 0f)
                    source.volume = Eased(Convert.ToSingle(args["minvolume"]), Convert.ToSingle(args["maxvolume"]), t);
                break;
            case "VertexColor":
                // One colour is written to every vertex of every MeshFilter on the object. Because
                // sharedMesh is written, every object that uses that mesh changes too.
                Color vertexColor = LerpColor((Color)args["from"], (Color)args["to"], EasedT(t));
                foreach (MeshFilter filter in GetComponents<MeshFilter>())
                {
                    Mesh mesh = filter.sharedMesh;
                    if (mesh == null) continue;
                    Color[] colors = new Color[mesh.vertexCount];
                    for (int i = 0; i < colors.Length; i++) colors[i] = vertexColor;
                    mesh.colors = colors;
                }
                break;
            case "BlackPanel":
                // Only a fading panel (with "from" present) changes the image alpha; a plain show
                // or hide is done once in ShowBlackPanel.
                if (args.Contains("from"))
                {
                    Image image = args["blackPanelImage"] as Image;
                    if (image != null)
                    {
                        Color c = image.color;
                        c.a = Eased(Convert.ToSingle(args["from"]), Convert.ToSingle(args["to"]), t);
                        image.color = c;
                    }
                }
                break;
            case "StoryCameraFOV":
                ((Camera)args["StoryCamera"]).fieldOfView = Mathf.LerpUnclamped(startFloat, Convert.ToSingle(args["CameraFOV"]), t);
                break;
            case "propertyto":
                ApplyProperty(EasedT(t));
                break;
            case "camerafade":
                // Nothing changes until the last frame, when camera2 becomes the top camera.
                if (t >= 1f && args["camera2"] is Camera end)
                    SetTopCamera(end, args["allcameras"] as Camera[]);
                break;
        }
    }

    void OnEnd()
    {
        // Audio is stopped at the end unless it loops or is marked "is_bgm", so that audio keeps
        // playing after its tween.
        if (type == "playaudio" && !((AudioSource)component).loop && !(args.Contains("is_bgm") && (bool)args["is_bgm"]))
            ((AudioSource)component).Stop();
    }

    void ShowDialog()
    {
        // The root is shown or hidden only when isActive is given.
        if (args["DialogRootObj"] is GameObject root && args.Contains("isActive"))
            root.SetActive((bool)args["isActive"]);
        Text dialogText = args["DialogText"] as Text;
        if (dialogText != null)
        {
            dialogText.text = (string)args["content"];
            if (args.Contains("fontSize")) dialogText.fontSize = Convert.ToInt32(args["fontSize"]);
            if (args.Contains("style")) dialogText.fontStyle = (FontStyle)Convert.ToInt32(args["style"]);
            if (args.Contains("anchor")) dialogText.alignment = (TextAnchor)Convert.ToInt32(args["anchor"]);
        }
        // Both speakers take their name colour from the same "color" key.
        SetSpeaker(args["SpeakAspr"] as GameObject, args["speakerAName"] as Text, "isAspeak", "speakerA");
        SetSpeaker(args["SpeakBspr"] as GameObject, args["speakerBName"] as Text, "isBspeak", "speakerB");
    }

    void SetSpeaker(GameObject sprite, Text name, string speakKey, string nameKey)
    {
        if (sprite != null && args.Contains(speakKey))
            sprite.SetActive((bool)args[speakKey]);
        if (name != null && args.Contains(nameKey))
        {
            name.text = (string)args[nameKey];
            if (args.Contains("color")) name.color = (Color)args["color"];
        }
    }

    void ShowBlackPanel()
    {
        // With dark false and "from" present, the film panel and the darkness are both on. With
        // dark true, the film panel is off.
        bool dark = args.Contains("isFullScreenDark") && (bool)args["isFullScreenDark"];
        bool fade = args.Contains("from");
        if (args["FilmEffectPanel"] is GameObject film)
            film.SetActive(!dark);
        if (args["FullScreenDarkness"] is GameObject darkness)
            darkness.SetActive(dark || fade);
        if (args["Text"] is Text text)
        {
            text.text = (string)args["content"];
            // The stored size is turned into points: 0 gives 27 and 1 gives 54.
            text.fontSize = (Convert.ToInt32(args["fontSize"]) + 1) * 27;
            text.fontStyle = (FontStyle)Convert.ToInt32(args["style"]);
            text.color = (Color)args["color"];
        }
    }

    void ApplyProperty(float t)
    {
        object from = args["from"], to = args["to"];
        // For "morph", from and to are float arrays, one value per channel.
        if ((args["methodtype"] as string) == "morph")
        {
            MethodInfo setPercent = (MethodInfo)args["methodinfo"];
            float[] a = (float[])from, b = (float[])to;
            // The shorter array bounds the loop: 3 "from" values and 2 "to" values set channels 0
            // and 1 only.
            for (int i = 0; i < a.Length && i < b.Length; i++)
                setPercent.Invoke(component, new object[] { i, Mathf.LerpUnclamped(a[i], b[i], t) });
            return;
        }
        object value;
        // The value type follows "to", and "from" must be the same type. For an int, 0 to 10 at t
        // 0.25 gives 2.5, which Math.Round's default to-even rounding turns into 2.
        if (to is int toInt) value = (int)Math.Round(Mathf.LerpUnclamped((int)from, toInt, t));
        else if (to is long toLong) value = (long)Math.Round((long)from + (toLong - (long)from) * (double)t);
        else if (to is float toFloat) value = Mathf.LerpUnclamped((float)from, toFloat, t);
        else if (to is double toDouble) value = (double)from + (toDouble - (double)from) * t;
        else if (to is Vector2 toV2) value = LerpV2((Vector2)from, toV2, t);
        else if (to is Vector3 toV3) value = LerpV3((Vector3)from, toV3, t);
        else if (to is Color toColor) value = LerpColor((Color)from, toColor, t);
        else if (to is Rect toRect)
        {
            Rect r = (Rect)from;
            value = new Rect(Mathf.LerpUnclamped(r.x, toRect.x, t), Mathf.LerpUnclamped(r.y, toRect.y, t),
                Mathf.LerpUnclamped(r.width, toRect.width, t), Mathf.LerpUnclamped(r.height, toRect.height, t));
        }
        else value = t >= 1f ? to : from;

        // fieldinfo wins over propertyinfo; with neither, nothing is written.
        if (args["fieldinfo"] is FieldInfo field) field.SetValue(component, value);
        else if (args["propertyinfo"] is PropertyInfo property) property.SetValue(component, value, null);
    }

    #endregion

    /// <summary>
    /// These are unclamped, so overshooting eases carry through to the result.
    /// </summary>
    static Vector2 LerpV2(Vector2 a, Vector2 b, float t) { return a + (b - a) * t; }
    static Vector3 LerpV3(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }
    static Color LerpColor(Color a, Color b, float t)
    {
        return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
    }

    #region Easing (value at normalized time t, 0..1 to 0..1)

    static Func<float, float> EaseCurve(EaseType easeType)
    {
        switch (easeType)
        {
            // For example, t 0.5 gives 0.25.
            case EaseType.easeInQuad: return t => t * t;
            case EaseType.easeOutQuad: return t => 1f - (1f - t) * (1f - t);
            // InOut of quad at 0.25 gives 0.125, and at 0.75 gives 0.875.
            case EaseType.easeInOutQuad: return InOut(t => t * t);
            case EaseType.easeInCubic: return t => t * t * t;
            // Out of cubic at 0.25 gives 1 - 0.75³ = 0.578125.
            case EaseType.easeOutCubic: return Out(t => t * t * t);
            case EaseType.easeInOutCubic: return InOut(t => t * t * t);
            case EaseType.easeInQuart: return t => t * t * t * t;
            case EaseType.easeOutQuart: return Out(t => t * t * t * t);
            case EaseType.easeInOutQuart: return InOut(t => t * t * t * t);
            case EaseType.easeInQuint: return t => t * t * t * t * t;
            case EaseType.easeOutQuint: return Out(t => t * t * t * t * t);
            case EaseType.easeInOutQuint: return InOut(t => t * t * t * t * t);
            case EaseType.easeInSine: return SineIn;
            case EaseType.easeOutSine: return Out(SineIn);
            case EaseType.easeInOutSine: return InOut(SineIn);
            case EaseType.easeInExpo: return ExpoIn;
            case EaseType.easeOutExpo: return Out(ExpoIn);
            case EaseType.easeInOutExpo: return InOut(ExpoIn);
            case EaseType.easeInCirc: return CircIn;
            case EaseType.easeOutCirc: return Out(CircIn);
            case EaseType.easeInOutCirc: return InOut(CircIn);
            // This gives 0 at t 0 and 1 at t 1, and it overshoots in between.
            case EaseType.spring: return t => (Mathf.Sin(t * Mathf.PI * (0.2f + 2.5f * t * t * t)) * Mathf.Pow(1f - t, 2.2f) + t) * (1f + 1.2f * (1f - t));
            case EaseType.easeInBounce: return t => 1f - BounceOut(1f - t);
            case EaseType.easeOutBounce: return BounceOut;
            case EaseType.easeInOutBounce: return InOut(t => 1f - BounceOut(1f - t));
            case EaseType.easeInBack: return BackIn;
            case EaseType.easeOutBack: return Out(BackIn);
            case EaseType.easeInOutBack: return InOut(BackIn);
            case EaseType.easeInElastic: return ElasticIn;
            case EaseType.easeOutElastic: return Out(ElasticIn);
            case EaseType.easeInOutElastic: return InOut(ElasticIn);
            // Punch is 0 at both ends, so a punch tween ends where it started; a moveto with punch
            // finishes at startPosition.
            case EaseType.punch: return t => t <= 0f || t >= 1f ? 0f : Mathf.Sin(t * Mathf.PI * 6f) * (1f - t);
            // Linear is used for EaseType.linear and for any value not listed above.
            default: return t => t;
        }
    }

    static float SineIn(float t) { return 1f - Mathf.Cos(t * Mathf.PI / 2f); }
    /// <summary>
    /// The t 0 case returns exactly 0 instead of Pow(2, -10).
    /// </summary>
    static float ExpoIn(float t) { return t <= 0f ? 0f : Mathf.Pow(2f, 10f * (t - 1f)); }
    static float CircIn(float t) { return 1f - Mathf.Sqrt(1f - t * t); }
    /// <summary>
    /// At t 0.5 this gives about -0.0877, so it dips below the start before reaching 1 at t 1.
    /// </summary>
    static float BackIn(float t) { const float s = 1.70158f; return t * t * ((s + 1f) * t - s); }
    static float ElasticIn(float t)
    {
        // The ends are returned as they are, so the curve is exactly 0 and 1 there.
        if (t <= 0f || t >= 1f) return t;
        return -Mathf.Pow(2f, 10f * (t - 1f)) * Mathf.Sin((t - 1.075f) * (2f * Mathf.PI) / 0.3f);
    }
    static float BounceOut(float t)
    {
        // There are four parabola segments. At t 1, the last one gives 7.5625 * (1 - 2.625 /
        // 2.75)² + 0.984375 = 0.015625 + 0.984375 = 1.
        const float n = 7.5625f, d = 2.75f;
        if (t < 1f / d) return n * t * t;
        if (t < 2f / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
        if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
        t -= 2.625f / d;
        return n * t * t + 0.984375f;
    }
    /// <summary>
    /// This mirrors an ease-in both in time and in value.
    /// </summary>
    static Func<float, float> Out(Func<float, float> easeIn) { return t => 1f - easeIn(1f - t); }
    static Func<float, float> InOut(Func<float, float> easeIn)
    {
        // The first half is the ease-in squeezed into 0..0.5, and the second half is its mirror.
        return t => t < 0.5f ? easeIn(t * 2f) / 2f : 1f - easeIn((1f - t) * 2f) / 2f;
    }

    #endregion
}
