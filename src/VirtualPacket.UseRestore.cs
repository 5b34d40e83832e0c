/*
 * Simulates the server's reply to a restore-use request: after one second it hands the
 * NetWorkModule in iObjs[1] a root packet holding a fixed UseRestoreRes with error code 0 and
 * count 1.
 */
using System.Collections;
using com.teldatia.game.protobuf;
using UnityEngine;


public partial class VirtualPacket : MonoBehaviour 
{
    static VirtualPacket m_ins = null;

    IEnumerator Get_UseRestoreRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        UseRestoreRes ResPacket = new UseRestoreRes()
        {
            errorCode = 0,
            count = 1,
        };
        _rootPacket.UseRestoreRes = ResPacket;
        yield return new WaitForSeconds(1);
        string _receiveStr = Newtonsoft.Json.JsonConvert.SerializeObject(ResPacket);
        Debug.Log("GetFriendListRes(VirtualServer) = " + _receiveStr);
        // iObjs[1] must be a NetWorkModule, or this cast throws.
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }
}
