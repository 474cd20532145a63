using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh process state and plays the example's scenes as its host does.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Host.Reset();
        Scenes.Register();
        UnityEngine.Random.InitState(7);
    }

    /// <summary>
    /// Loads the scene and lets its opening fades end.
    /// </summary>
    protected static void Load(string scene = Scenes.Game)
    {
        Host.LoadScene(scene);
        Frames(10);
    }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Host.Frame();
        }
    }

    protected static void Finger(TouchPhase phase, float x, bool overUI = false)
    {
        Host.Touch(phase, x, overUI);
        Host.Frame();
    }

    /// <summary>
    /// The first touch, and the finger lifted.
    /// </summary>
    protected static void Play()
    {
        Finger(TouchPhase.Began, 500);
        Finger(TouchPhase.Ended, 500);
    }

    protected static T Find<T>() where T : Object
    {
        return Object.FindObjectOfType<T>();
    }

    protected static Holder Tower => Find<Holder>();

    protected static GameObject Screen(string name)
    {
        return Find<UIController>().transform.Find(name).gameObject;
    }

    protected static string Text(string screen, string name)
    {
        return Screen(screen).transform.Find(name).GetComponent<Text>().text;
    }

    protected static int Score => int.Parse(Text("GamePlay", "Score"));

    protected static float Angle(Transform t) => t.localRotation.eulerAngles.y;

    /// <summary>
    /// Turns the tower so that the ball hangs over the given thing, turned further by offset degrees.
    /// </summary>
    protected static void Aim(Transform target, float offset = 0)
    {
        var tower = Tower.transform;
        var relative = Quaternion.Inverse(tower.rotation) * target.rotation;
        tower.localRotation = Quaternion.Inverse(relative * Quaternion.Euler(0, offset, 0));
    }

    protected static void Bounce(Transform target, float offset = 0)
    {
        Aim(target, offset);
        Assert.True(Scenes.Bounce());
    }

    /// <summary>
    /// The block a coin, extra point or obstacle of the current stage sits on.
    /// </summary>
    protected static Block BlockOf(Transform item)
    {
        return Tower.CurrentStage.Blocks.OrderBy(b => Math.Abs(((Angle(b.transform) - Angle(item) + 540) % 360) - 180)).First();
    }

    /// <summary>
    /// Breaks every block left on the current stage, a little off centre to pass what sits on them.
    /// </summary>
    protected static void BreakStage()
    {
        foreach (var block in Tower.CurrentStage.Blocks.Where(b => !b.IsDestroyed).ToList())
        {
            Bounce(block.transform, 12);
        }
        Frames(30);
    }

    protected static void Die()
    {
        Bounce(Tower.CurrentStage.DieLine.DieBlocks[0].transform);
    }
}
