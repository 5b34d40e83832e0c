using System;
using UnityEngine;
using Xunit;

// J02: the boot chain, from the "Login" scene's DataModuleManager through its modules.
[Collection("engine")]
public class BootTests
{
    [Fact]
    public void A_module_reports_its_init_complete_from_Start()
    {
        EngineHost.Reset();
        DataModuleMessage module = new GameObject("1(singleton)_DataModuleMessage").AddComponent<DataModuleMessage>();
        bool done = false;
        module.InitComplete_OutCallBack = () => done = true;
        Assert.False(done);
        EngineHost.Run(5, () => done);
        Assert.True(done);
    }
}
