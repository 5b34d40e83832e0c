/*
 * An empty class whose only behaviour comes from its Singleton base.
 */
using UnityEngine;

public class AssetLoader : Singleton<AssetLoader>
{

};
