/*
 * Checks that KeyEventDispatcher calls the handler registered for a pressed key and leaves the
 * Space handler, whose key is never pressed, alone.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class EngineTests
{
    [Fact]
    public void KeyEventDispatcherCallsTheHandlerOfTheKeyPressedInAFrameOnly()
    {
        EngineHost.Reset(Path.Combine(Path.GetTempPath(), "cardgame-tests", Guid.NewGuid().ToString("N")));
        var dispatcher = new GameObject("Keys").AddComponent<KeyEventDispatcher>();
        var heard = new List<KeyCode>();
        dispatcher.Register(KeyCode.Escape, KeyEvent.eTypes.KeyUp, key => heard.Add(key.Code));
        dispatcher.Register(KeyCode.Space, KeyEvent.eTypes.KeyUp, key => heard.Add(key.Code));

        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.RunFrames(1);
        // After one frame the key-up has not been dispatched yet; it arrives within the next two.
        Assert.Empty(heard);
        EngineHost.RunFrames(2);

        Assert.Equal(new[] { KeyCode.Escape }, heard);
    }
}
