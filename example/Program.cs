// The editor's part: builds the "game" scene, feeds the Vertical axis, presses buttons and draws
// the view as text in place of the renderer.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    static List<GameObject> scene;

    // A number holds the Vertical axis for a second of play in "game"; other lines are buttons.
    public static void Main()
    {
        Build();
        for (string line; !Application.quitted && (line = Console.ReadLine()) != null;)
        {
            if (SceneManager.loaded == "game" && float.TryParse(line, CultureInfo.InvariantCulture, out float axis))
            {
                Play(axis);
            }
            else
            {
                Press(line);
            }
            if (Engine.objects != scene)
            {
                Console.WriteLine(SceneManager.loaded);
                if (SceneManager.loaded == "game") Build();
            }
        }
    }

    // The "game" scene as it stands in the editor; the car prefab is an asset, out of the scene.
    public static void Build()
    {
        SceneManager.LoadScene("game");
        scene = Engine.objects;
        var player = new GameObject("Player");
        player.transform.position = new Vector3(6, 3, 0);
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<PlayerController>();
        var car = new GameObject("Car") { tag = "Car" };
        scene.Remove(car);
        car.AddComponent<SpriteRenderer>();
        car.AddComponent<Rigidbody2D>();
        var cc = car.AddComponent<CarController>();
        var wc = new GameObject("World").AddComponent<WorldController>();
        wc.Player = player;
        wc.car = car;
        // Art is missing: each sprite field gets a blank sprite that carries only the field's name.
        foreach (var mb in new MonoBehaviour[] { cc, wc })
        {
            foreach (var f in mb.GetType().GetFields().Where(f => f.FieldType == typeof(Sprite)))
            {
                f.SetValue(mb, new Sprite { name = f.Name });
            }
        }
        var ss = new GameObject("Score").AddComponent<ScoreSetter>();
        ss.txt = ss.gameObject.AddComponent<UnityEngine.UI.Text>();
        ss.cc = player;
    }

    // One second in real time, then the score and rows 7 to 0 from 5 behind the player to 20 ahead.
    static void Play(float axis)
    {
        Input.axes["Vertical"] = axis;
        var start = DateTime.Now;
        for (int i = 1; i <= 60; i++)
        {
            Engine.Frame();
            if (Engine.objects != scene) return;
            while ((DateTime.Now - start).TotalSeconds < i / 60.0) Thread.Sleep(1);
        }
        Console.WriteLine("score " + GameObject.Find("Score").GetComponent<UnityEngine.UI.Text>().text);
        int left = (int)MathF.Round(GameObject.Find("Player").transform.position.x) - 5;
        var rows = Enumerable.Range(0, 8).Select(_ => new string(' ', 26).ToCharArray()).ToArray();
        foreach (var o in scene.OrderBy(o => o.GetComponent<Rigidbody2D>() != null))
        {
            int x = (int)MathF.Round(o.transform.position.x) - left, y = 7 - (int)MathF.Round(o.transform.position.y);
            string n = o.name == "Player" ? "P" : o.GetComponent<SpriteRenderer>()?.sprite?.name;
            if (n != null && x >= 0 && x < 26) rows[y][x] = n == "emptySprite" ? '.' : n[0];
        }
        foreach (var r in rows) Console.WriteLine(new string(r));
    }

    public static void Press(string button)
    {
        var sm = new GameObject("Button").AddComponent<SceneMan>();
        if (button == "exit") sm.exit();
        else sm.setScene(button);
    }
}
