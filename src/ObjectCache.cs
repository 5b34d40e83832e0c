using System.Collections;
using System.Collections.Generic;
using System;

//------------------------------------------------------for Excel Helper------------------------------------------------

public class ObjectCache
{
    /// <summary>
    /// Keys are strings and values are untyped; callers must cast what they get back.
    /// </summary>
    private System.Collections.Hashtable cacheContainer = new System.Collections.Hashtable();

    public ObjectCache()
    { 
    }


    /// <summary>
    /// Cache
    /// </summary>
    /// <param name="iKey">存取Cache的key</param>
    /// <param name="iObject">要存取的資料</param>
    public void Cache(string iKey, object iObject)
    {
		//如果已存在 就拋出例外
		if (isExist (iKey))
			throw new Exception(string.Format("the key '{0}' is Exist", iKey));
		
        // Duplicate keys are rejected by the isExist check above, so this Add never silently
        // replaces an entry.
        cacheContainer.Add(iKey, iObject);
    }


    /// <summary>
    /// 讀取Cache，不檢查是否存在直接回傳物件
    /// </summary>
    /// <param name="iKey"></param>
    /// <returns></returns>
    public object GetDirectly(string iKey)
    {
        // On a missing key a Hashtable indexer returns null rather than throwing, so this acts
        // like Get without the lookup check.
        return cacheContainer[iKey];
    }


    /// <summary>
    /// 讀取Cache，如果找不到Key會傳回Null
    /// </summary>
    /// <param name="iKey"></param>
    /// <returns></returns>
    public object Get(string iKey)
    {
        if (isExist(iKey))
            return cacheContainer[iKey];
        else
            return null;
    }

    /// <summary>
    /// 指定Key是否存在於ObjectCache中
    /// </summary>
    /// <param name="iKey"> key </param>
    /// <returns>是否存在</returns>
    public bool isExist(string iKey)
    {
        return cacheContainer.ContainsKey(iKey);
    }
    
    /// <summary>
    /// 移除Cache中指定Key的鍵值對
    /// </summary>
    /// <param name="iKey"> key </param>
    /// <returns>是否存在並成功移除</returns>
    public bool Remove(string iKey)
    {
        // Returns false for a missing key instead of throwing.
        if (isExist(iKey))
        {
            cacheContainer.Remove(iKey);
            return true;
        }
        else
            return false;          
    }
    
    /// <summary>
    /// 清空cache
    /// </summary>
	public void Clear()
	{
		cacheContainer.Clear();
	}
}
