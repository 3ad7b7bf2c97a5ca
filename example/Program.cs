// Plays the host: one-second frames, the Java side's messages, the ad ready at 5s, one tap.
using System;
using UnityEngine;

var button = new MyButton();
button.Frame(0);
button.cmd(args.Length > 0 ? args[0] : "button.png|Ads|show|isReady");
button.show();
for (int second = 1; second <= 70; second++) {
    if (second == 5) Ads.ready = true;
    if (GUI.drawn is Rect at && Ads.shown == 0) GUI.tap = (at.x + 1, at.y + 1);
    button.Frame(1);
    string state = GUI.drawn is Rect r ? $"drawn at {r.x:0},{r.y:0} size {r.width:0}x{r.height:0}" : "hidden";
    Console.WriteLine($"{second,2}s: {state}, ads shown: {Ads.shown}");
}
