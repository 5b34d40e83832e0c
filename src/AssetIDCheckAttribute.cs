/*
 * Attribute that tags a member with an AssetIDType, an enum with one value.
 */
using UnityEngine;
using System;

public class AssetIDCheckAttribute : Attribute {

	public enum AssetIDType
	{
		_assetID = 0
	}
	public AssetIDType	IDType;
	public AssetIDCheckAttribute (AssetIDType IDType)
	{
		this.IDType = IDType;
	}
}
