/*
 * Each test runs the scene that Program.Build makes by calling Engine.Frame directly, so every
 * frame is one Time.deltaTime step with no real-time pacing. Engine.objects and Input.axes are
 * static, so the constructor rebuilds the scene and resets the axis before each test.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Each test builds the start's "game" scene and runs it through the stand-in's frame loop.
public class GameTests
{
    GameObject player;

    public GameTests()
    {
        Program.Build();
        player = GameObject.Find("Player");
        // A value set by an earlier test would otherwise carry into this one.
        Input.axes["Vertical"] = 0;
    }

    static void Play(int frames)
    {
        for (int i = 0; i < frames; i++) Engine.Frame();
    }

    /// <summary>
    /// The space after the number keeps X2 from matching names such as "X29 Y2".
    /// </summary>
    static int Columns(int x) => Engine.objects.Count(o => o.name.StartsWith("X" + x + " "));

    [Fact]
    public void Drive()
    {
        var pc = player.GetComponent<PlayerController>();
        Input.axes["Vertical"] = 0.4f;
        Play(1);
        // Each speed reset checks that one frame adds less speed the higher the speed already is.
        Assert.Equal(1 + Time.deltaTime / 3, pc.speed, 5);
        Assert.Equal(1, pc.rb.velocity.y, 5);
        pc.speed = 3;
        Play(1);
        Assert.Equal(3 + Time.deltaTime / 10, pc.speed, 5);
        pc.speed = 10;
        Play(1);
        Assert.Equal(10 + Time.deltaTime / 100, pc.speed, 5);
        Input.axes["Vertical"] = 1;
        Play(120);
        // The wall at Y5 stops the 1 x 1 box with its top on the line, so its centre ends at 5 -
        // .5 = 4.5.
        Assert.Equal(4.5f, player.transform.position.y, 5);
    }

    [Fact]
    public void Road()
    {
        Play(1);
        Assert.Equal(240, Engine.objects.Count(o => o.name.StartsWith("X")));
        var edges = Enumerable.Range(0, 8).Select(y => GameObject.Find("X29 Y" + y)).Where(t => t.GetComponent<EdgeCollider2D>() != null);
        Assert.Equal(new[] { "X29 Y2", "X29 Y5" }, edges.Select(t => t.name));
        var lanes = Enumerable.Range(2, 4).Select(y => GameObject.Find("X29 Y" + y).GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(new[] { "line1", "emptySprite", "emptySprite", "line2" }, lanes);
        player.transform.position = new Vector3(11.5f, 3, 0);
        Play(2);
        // Moving the player to 11.5 leaves whole columns 2 to 31, eight objects each, with nothing
        // at 0, 1 or 32.
        Assert.Equal(new[] { 0, 0, 8, 8, 0 }, new[] { 0, 1, 2, 31, 32 }.Select(Columns));
    }

    [Fact]
    public void Traffic()
    {
        Play(299);
        Assert.DoesNotContain(Engine.objects, o => o.tag == "Car");
        Play(3);
        var car = Engine.objects.Single(o => o.tag == "Car");
        var p = car.transform.position;
        // The car starts one column behind the last full column.
        Assert.Equal(new[] { 8, 0 }, new[] { -1, 1 }.Select(d => Columns((int)p.x + d)));
        Assert.Contains(p.y, new[] { 3f, 4f });
        Assert.Equal(new Vector2(1, 0), car.GetComponent<Rigidbody2D>().velocity);
        player.transform.position = new Vector3(p.x + 10.5f, 3, 0);
        Play(1);
        Assert.DoesNotContain(car, Engine.objects);
    }

    [Fact]
    public void Crash()
    {
        var prefab = GameObject.Find("World").GetComponent<WorldController>().car;
        var car = Object.Instantiate(prefab, new Vector3(8, 3, 1), Quaternion.identity);
        Play(1);
        // Car y is 3 or 4, so 7 - y puts the player in the other lane.
        player.transform.position = new Vector3(6, 7 - car.transform.position.y, 0);
        Play(300);
        Assert.True(player.transform.position.x > car.transform.position.x + 1);
        Assert.Equal("game", SceneManager.loaded);
        // Equal positions pass the overlap test, so OnCollisionStay2D runs.
        player.transform.position = car.transform.position;
        Play(1);
        Assert.Equal("gameover", SceneManager.loaded);
    }

    [Fact]
    public void Score()
    {
        var txt = GameObject.Find("Score").GetComponent<UnityEngine.UI.Text>();
        Play(1);
        Assert.Equal("0", txt.text);
        player.transform.position = new Vector3(7.5f, 3, 0);
        Play(1);
        Assert.Equal("2", txt.text);
    }

    [Fact]
    public void Buttons()
    {
        Program.Press("menu");
        Assert.Equal("menu", SceneManager.loaded);
        Program.Press("exit");
        Assert.True(Application.quitted);
    }
}
