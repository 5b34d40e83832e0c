using System;
using System.Runtime.CompilerServices;

static class TestSetup
{
    // No test calls the fixed addresses that the code names: the setting GAME_HOST points them at this machine
    // (tests that need another value set their own).
    [ModuleInitializer]
    internal static void PointFixedAddressesHere()
    {
        Environment.SetEnvironmentVariable("GAME_HOST", "http://127.0.0.1:18080");
    }
}
