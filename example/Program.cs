using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// Does Unity's part: loads `title`, then plays lines of `X Y B N` from standard input (the pointer at screen pixel X, Y,
// origin at the bottom left, the left button held when B is 1, for N frames) and prints a status after each line.
Scenes.Register();
Engine.Load("title");
Status();
string line;
while ((line = Console.ReadLine()) != null) {
    var n = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
    if (n.Length < 4) {
        continue;
    }
    for (int i = 0; i < n[3]; i++) {
        Engine.Frame(new Vector3(n[0], n[1]), n[2] == 1);
    }
    Status();
}

static void Status() {
    string Text(string text) => text.Replace("\n", " ").Trim();
    string Pixel(Vector3 p) => $"({p.x:0},{p.y:0})";
    Console.WriteLine($"== scene {Engine.Scene}");
    Console.WriteLine("gui: " + string.Join(" | ", Engine.Drawn.Select(d => d.button
        ? $"button \"{Text(d.text)}\" at {Pixel(new Vector3(d.rect.x + d.rect.width / 2, 720 - d.rect.y - d.rect.height / 2))}"
        : $"box \"{Text(d.text)}\"")));
    Console.WriteLine("sounds: " + string.Join(", ", Engine.Played));
    Engine.Played.Clear();
    Console.WriteLine("objects: " + string.Join(", ", Engine.Objects.Select(o => {
        var turn = 2 * Math.Atan2(o.transform.rotation.z, o.transform.rotation.w) * Mathf.Rad2Deg;
        return o.name + " " + Pixel(UnityEngine.Camera.main.WorldToScreenPoint(o.transform.position)) + (Math.Abs(turn) > 0.5 ? $" {turn:0}deg" : "");
    })));
}
