/*
 * Adapts a camera's FOV, and optionally its local x, y and x scale, to the screen aspect ratio
 * once on Awake, in edit mode too. Values are set for three reference aspects and linearly
 * interpolated between the two that bracket the current aspect, extrapolating beyond them.
 * Position and scale entries left at -1 are first filled from the transform's current values.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UI_AutoCameraFov : MonoBehaviour
{
	private void Awake()
	{
		// This must run before InitCamera, which reads the filled-in values.
		this.ReSetCameraXY();
		// These ratios are roughly 2.056, 1.775 and 1.333.
		this.mResolution_2960X1440_Rate = 2960f / 1440f;
		this.mResolution_1136X640_Rate = 1136f / 640f;
		this.mResolution_1024X768_Rate = 1024f / 768f;
		this.InitCamera();
	}

	private void ReSetCameraXY()
	{
		if (this.enableControlCameraX)
		{
			if (this.CameraX_2960X1440 == -1f)
			{
				this.CameraX_2960X1440 = base.transform.localPosition.x;
			}
			if (this.CameraX_1136X640 == -1f)
			{
				this.CameraX_1136X640 = base.transform.localPosition.x;
			}
			if (this.CameraX_1024X768 == -1f)
			{
				this.CameraX_1024X768 = base.transform.localPosition.x;
			}
		}
		if (this.enableControlCameraY)
		{
			if (this.CameraY_2960X1440 == -1f)
			{
				this.CameraY_2960X1440 = base.transform.localPosition.y;
			}
			if (this.CameraY_1136X640 == -1f)
			{
				this.CameraY_1136X640 = base.transform.localPosition.y;
			}
			if (this.CameraY_1024X768 == -1f)
			{
				this.CameraY_1024X768 = base.transform.localPosition.y;
			}
		}
		if (this.ControlScalexX)
		{
			if (this.ScaleX_2960X1440 == -1f)
			{
				this.ScaleX_2960X1440 = base.transform.localScale.x;
			}
			if (this.ScaleX_1136X640 == -1f)
			{
				this.ScaleX_1136X640 = base.transform.localScale.x;
			}
			if (this.ScaleX_1024X768 == -1f)
			{
				this.ScaleX_1024X768 = base.transform.localScale.x;
			}
		}
	}

	private void InitCamera()
	{
		if (this.TargetCamera == null)
		{
			this.TargetCamera = base.gameObject.GetComponent<Camera>();
		}
		// The aspect is read only once here, so later screen size changes are not followed.
		this.mNowScreenRate = (float)Screen.width / (float)Screen.height;
		// Any aspect below 1.775 uses the 1024X768 and 1136X640 pair. All others, including those
		// above 2.056, use 1136X640 and 2960X1440.
		if (this.mNowScreenRate <= this.mResolution_1024X768_Rate || (this.mNowScreenRate > this.mResolution_1024X768_Rate && this.mNowScreenRate < this.mResolution_1136X640_Rate))
		{
			this.SetCameraFov(this.mResolution_1024X768_Rate, this.mResolution_1136X640_Rate, this.Resolution_1024X768, this.Resolution_1136X640, this.CameraX_1024X768, this.CameraX_1136X640, this.CameraY_1024X768, this.CameraY_1136X640, this.ScaleX_1024X768, this.ScaleX_1136X640);
		}
		else
		{
			this.SetCameraFov(this.mResolution_1136X640_Rate, this.mResolution_2960X1440_Rate, this.Resolution_1136X640, this.Resolution_2960X1440, this.CameraX_1136X640, this.CameraX_2960X1440, this.CameraY_1136X640, this.CameraY_2960X1440, this.ScaleX_1136X640, this.ScaleX_2960X1440);
		}
	}

	private void SetCameraFov(float iMinRate, float iMaxRate, float iMinFov, float iMaxFov, float iMinCameraX, float iMaxCameraX, float iMinCameraY, float iMaxCameraY, float iMinScaleX, float iMaxScaleX)
	{
		float maxFov = iMaxFov;
		float minFov = iMinFov;
		float minCameraX = iMinCameraX;
		float minCameraY = iMinCameraY;
		float minScaleX = iMinScaleX;
		float fov = 0f;
		float cameraX = 0f;
		float cameraY = 0f;
		float scaleX = 0f;
		// When the two FOVs are equal, position and scale also stay at the lower-end values.
		if (maxFov != minFov)
		{
			// For example, 1920x1080 (1.778) gives t of about 0.0099 and fov of about 51 - 3t, or
			// 50.97. A 4:3 screen gives 62. An aspect of 1.25 gives t of about -0.19 and fov of
			// about 64.1, with no clamping.
			fov = (this.mNowScreenRate - iMinRate) / (iMaxRate - iMinRate) * (maxFov - minFov) + minFov;
			cameraX = (this.mNowScreenRate - iMinRate) / (iMaxRate - iMinRate) * (iMaxCameraX - iMinCameraX) + iMinCameraX;
			cameraY = (this.mNowScreenRate - iMinRate) / (iMaxRate - iMinRate) * (iMaxCameraY - iMinCameraY) + iMinCameraY;
			scaleX = (this.mNowScreenRate - iMinRate) / (iMaxRate - iMinRate) * (iMaxScaleX - iMinScaleX) + iMinScaleX;
		}
		else
		{
			fov = minFov;
			cameraX = minCameraX;
			cameraY = minCameraY;
			scaleX = minScaleX;
		}
		if (this.ControlFov)
		{
			// The value becomes orthographicSize or fieldOfView depending on the projection, with
			// its sign dropped.
			if (this.TargetCamera.orthographic)
			{
				this.TargetCamera.orthographicSize = Mathf.Abs(fov);
			}
			else
			{
				this.TargetCamera.fieldOfView = Mathf.Abs(fov);
			}
		}
		if (this.enableControlCameraX)
		{
			// Each axis is set only when its flag is on, and the other components are kept.
			base.transform.localPosition = new Vector3(cameraX, base.transform.localPosition.y, base.transform.localPosition.z);
		}
		if (this.enableControlCameraY)
		{
			base.transform.localPosition = new Vector3(base.transform.localPosition.x, cameraY, base.transform.localPosition.z);
		}
		if (this.ControlScalexX)
		{
			base.transform.localScale = new Vector3(scaleX, base.transform.localScale.y, base.transform.localScale.z);
		}
	}

	/// <summary>
	/// The camera is looked up on this object when not already set.
	/// </summary>
	private Camera TargetCamera;

	public bool enableControlCameraX;

	/// <summary>
	/// A value of -1 means the current local x is taken at Awake; the same applies to the Y and
	/// ScaleX fields.
	/// </summary>
	public float CameraX_2960X1440 = -1f;

	public float CameraX_1136X640 = -1f;

	public float CameraX_1024X768 = -1f;

	public bool enableControlCameraY;

	public float CameraY_2960X1440 = -1f;

	public float CameraY_1136X640 = -1f;

	public float CameraY_1024X768 = -1f;

	public bool ControlScalexX;

	public float ScaleX_2960X1440 = -1f;

	public float ScaleX_1136X640 = -1f;

	public float ScaleX_1024X768 = -1f;

	public bool ControlFov = true;

	/// <summary>
	/// These hold the FOV, or orthographic size, for each reference aspect.
	/// </summary>
	public float Resolution_2960X1440 = 48f;

	public float Resolution_1136X640 = 51f;

	public float Resolution_1024X768 = 62f;

	/// <summary>
	/// These hold the aspects of the reference resolutions and are set in Awake.
	/// </summary>
	private float mResolution_2960X1440_Rate = 1f;

	private float mResolution_1136X640_Rate = 1f;

	private float mResolution_1024X768_Rate = 1f;

	private float mNowScreenRate = 1f;
}
