/*
 * Fills an asset ID and asset path from one pipe-separated text row. Token 0 goes to assetID and
 * token 1 to assetPath. A token reading null, in any letter case, leaves its field untouched.
 */
using UnityEngine;

public class AssetRowData
{
    /// <summary>
    /// assetId
    /// </summary>
    public string assetID;

    /// <summary>
    /// assetPath
    /// </summary>
    public string assetPath;


    public AssetRowData()
    { }

    public void SetValueTypeField(string iInstanceStr)
    {
        string[] _tokenArray = iInstanceStr.Split(new char[] { '|' });
        for (int i = 0; i < _tokenArray.Length; i++)
        {
            SetValueTypeField(i, _tokenArray[i]);
        }
    }

    private void SetValueTypeField(int iFieldIndex, string iToken)
    {
        if (iToken.ToLower().Equals("null"))
        {
            // 這個資料欄位值是null，不塞值(超長字串欄位時使用)
            return;
        }

        switch (iFieldIndex)
        {
            case 0:
                this.assetID = iToken;
                break;
            case 1:
                this.assetPath = iToken;
                break;
            // A third or later token in the row only reaches this log, and the fields already set
            // stay as they are.
            default:
                Debug.LogError("傳入的欄位index，與Class資料結構不相符");
                break;
        }
    }
}
