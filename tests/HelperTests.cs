/*
 * Exercises the list, curve and JSON helpers directly, then, in a host-started fixture, checks the
 * gizmo lines drawn by moving obstacles and orbits and the vertex colours set by a UI gradient.
 * The engine tests build an object, trigger OnDrawGizmos through SendMessage and read back the
 * recorded Gizmos.Lines, so each test expects only the lines its own object draws.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HelperTests {
    [Fact]
    public void BetterListAddsRemovesAndPopsInOrder() {
        BetterList<int> list = new BetterList<int>();
        // An empty list hands back null rather than an empty array.
        Assert.Null(list.ToArray());
        for (int i = 0; i < 40; i++) list.Add(i);
        // Trace: 0..39 plus the pushed 3 at the end; Remove drops the first 3, RemoveAt(0) drops
        // 0, the out-of-range index 99 changes nothing, and Pop then returns the pushed 3, leaving
        // 1..39 without 3.
        list.Push(3);
        list.Remove(3);
        list.RemoveAt(0);
        list.RemoveAt(99);
        Assert.Equal(3, list.Pop());
        Assert.Equal(39, list.Peek());
        Assert.False(list.Contains(3));
        List<int> expected = Enumerable.Range(1, 39).Where(i => i != 3).ToList();
        List<int> items = new List<int>();
        foreach (int i in list) items.Add(i);
        Assert.Equal(expected, items);
        Assert.Equal(expected, list.ToArray());
    }

    [Theory]
    [InlineData(0f)]
    [InlineData(2f, 0f, 2f)]
    [InlineData(1.5f, 1.5f, 0.25f)]
    public void ACurveLastsUntilItsLastKey(float duration, params float[] times) {
        // Keys given out of order, as 1.5 then 0.25, still give the largest time, 1.5; a curve
        // with no keys lasts 0.
        AnimationCurve curve = new AnimationCurve(times.Select(t => new Keyframe(t, 1)).ToArray());
        Assert.Equal(duration, curve.Duration());
    }

    [Fact]
    public void JsonGoesBothWays() {
        Hashtable table = new Hashtable { { "name", "lantern" }, { "score", 5100 } };
        Hashtable back = table.toJson().hashtableFromJson();
        Assert.Equal("lantern", back["name"]);
        // Numbers come back from JSON as double, so 5100 returns as 5100.0.
        Assert.Equal(5100.0, back["score"]);
        Assert.Equal("{\"a\":\"1\"}", new Dictionary<string, string> { { "a", "1" } }.toJson());
        Assert.Equal(new ArrayList { 1.0, "b" }, "[1,\"b\"]".arrayListFromJson());
        // Parsing the wrong shape, such as an array read as a table, or text that is not JSON,
        // yields null instead of throwing.
        Assert.Null("[1]".hashtableFromJson());
        Assert.Null("not json".arrayListFromJson());
    }
}

public class EngineHelperTests : HostTest {
    /// <summary>
    /// Compares positions within a small tolerance, since float drawing maths rarely lands exactly.
    /// </summary>
    static bool Near(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-4f; }

    [Theory]
    [InlineData(null, 20, 0)]
    [InlineData("Mouse", -20, -20)]
    [InlineData("Fish", -20, 0)]
    [InlineData("UFO", -20, 5)]
    [InlineData("Stone", 20, 0)]
    public void AMonstersPathIsDrawnToItsDestination(string name, float dx, float dy) {
        // Cases by name: none draws 20 to the right, Mouse goes 20 left and 20 down, Fish 20 left,
        // UFO 20 left and up by Move.y of 5, and Stone 20 right; every line starts at the monster.
        MoveObstacle monster = new GameObject("Monster").AddComponent<MoveObstacle>();
        monster.transform.position = new Vector3(1, 2, 0);
        monster.ObstacleName = name;
        monster.Move = new Vector3(0, 5, 0);
        monster.gameObject.SendMessage("OnDrawGizmos");
        KeyValuePair<Vector3, Vector3> line = Assert.Single(Gizmos.Lines);
        Assert.True(Near(line.Key, new Vector3(1, 2, 0)));
        Assert.True(Near(line.Value, new Vector3(1 + dx, 2 + dy, 0)), line.Value.ToString());
    }

    [Fact]
    public void AnOrbitsClosedCircleIsDrawnAroundItsCentre() {
        CircularMotion bird = new GameObject("Bird").AddComponent<CircularMotion>();
        bird.transform.position = new Vector3(1, 2, 0);
        bird.Radius = 2;
        bird.Speed = 9;
        Run("wait 0.5");
        bird.gameObject.SendMessage("OnDrawGizmos");
        List<KeyValuePair<Vector3, Vector3>> lines = Gizmos.Lines;
        // The orbit is drawn as 63 segments whose ends all lie 2 from (1,4,0), with the first
        // starting at (3,4,0) and the last returning to that point, so the circle closes.
        Assert.Equal(63, lines.Count);
        Assert.True(Near(lines[0].Key, new Vector3(3, 4, 0)));
        Assert.All(lines, l => Assert.Equal(2f, (l.Value - new Vector3(1, 4, 0)).magnitude, 4));
        Assert.True(Near(lines[62].Key, lines[0].Key) && Near(lines[62].Value, lines[61].Value));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void AGradientColoursEachQuadTopAndBottom(bool enabled) {
        Gradient gradient = new GameObject("Label").AddComponent<Gradient>();
        gradient.enabled = enabled;
        Color32 grey = new Color32(9, 9, 9, 9), white = Color.white, black = Color.black;
        VertexHelper mesh = new VertexHelper();
        mesh.AddUIVertexTriangleStream(new[] { 1, 1, 0, 0, 0, 1, 1, 0, 0 }.Select(y => new UIVertex { position = new Vector3(0, y, 0), color = grey }).ToList());
        gradient.ModifyMesh(mesh);
        List<UIVertex> vertices = new List<UIVertex>();
        mesh.GetUIVertexStream(vertices);
        // Nine vertices make one six-vertex quad run plus a spare triangle: with the effect on,
        // y=1 turns white and y=0 black in the first six, while the trailing three keep their
        // grey; switched off, all nine stay grey.
        Color32[] expected = enabled ? new[] { white, white, black, black, black, white, grey, grey, grey } : Enumerable.Repeat(grey, 9).ToArray();
        Assert.Equal(expected, vertices.Select(v => v.color));
    }
}
