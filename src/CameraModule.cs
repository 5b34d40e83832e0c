/*
 * Finds the scene's Camera2D and Camera3D objects on Awake, adds a random number to their names,
 * and signals init completion on Start.
 */
using UnityEngine;


public sealed class CameraModule : DataModuleBase
{

  public Camera Camera2D;
  public Camera Camera3D;


  public CameraModule()
  {
  }

  private void Awake()
  {
    Camera2D = GameObject.Find("Camera2D").GetComponent<Camera>();
    // Random.Range with ints excludes the maximum, so the suffix is 0 to 99, and later lookups by
    // the exact name "Camera2D" or "Camera3D" no longer match.
    Camera2D.gameObject.name += "_" + Random.Range(0, 100);
    Camera3D = GameObject.Find("Camera3D").GetComponent<Camera>();
    Camera3D.gameObject.name += "_" + Random.Range(0, 100);
  }

  private void Start()
  {
    if (InitComplete_OutCallBack != null)
      InitComplete_OutCallBack();
  }

  public override void OnDataModuleMessage(params object[] iObjects)
  {
  }

  public override void OnPrepareForGameRestart(System.Action iPrepareForDestroyEndCallBack)
  {
  }


}
