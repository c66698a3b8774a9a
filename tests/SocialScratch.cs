using Facebook.Unity;
using UnityEngine;
using Xunit;
public class SocialScratch
{
    [Fact]
    public void Dbg()
    {
        FBStandIn.Reset(); FBStandIn.UserId = "1002"; FBStandIn.UserName = "Bob"; FBStandIn.Friends.Add(new FBStandIn.Friend("1001", "Alice"));
        GameStateSaver.current = null; GlobalVar.firstTimeMainMenu = true; MapScript.MapLevel = -1;
        Harness.Start("/tmp/s2dbg/B", server: "/tmp/s2dbg/server");
        Engine.Run(2f);
        Harness.Click("CloseButton"); Engine.Run(2f);
        Harness.Click("ConnectButton"); for (int i = 0; i < 12; i++) { Engine.Run(0.25f); System.Threading.Thread.Sleep(20); }
        Harness.Click("PlayButton");
        for (int i = 0; i < 20; i++) { Engine.Run(0.25f); System.Threading.Thread.Sleep(20); }
        try { Harness.Find("MapUI_Friends").GetComponent<UnityEngine.UI.Button>().Press(); } catch (System.Exception e) { System.Console.WriteLine("EXC " + e); }
        Engine.Run(2f);
    }
}
