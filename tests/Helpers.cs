using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty engine and makes, in code, the objects that a scene would hold.
public abstract class GameTest
{
    protected GameTest()
    {
        // xUnit makes a new instance for each test, so each one starts from a reset engine.
        Engine.Reset();
    }

    protected static T Make<T>(string name, string tag = "Untagged") where T : Component, new()
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        return go.AddComponent<T>();
    }

    protected static void Tap(KeyCode key)
    {
        // No frame follows the release, unlike Click, so the next step sees the key already up.
        Input.Press(key);
        Engine.Step(0.02f);
        Input.Release(key);
    }

    protected static void Click()
    {
        Input.PressMouse(0);
        Engine.Step(0.02f);
        Input.ReleaseMouse(0);
        Engine.Step(0.02f);
    }

    // The host's trigger: a collider tagged "Player" (or the given tag) enters the target's.
    protected static void Enter(Component target, string tag = "Player")
    {
        // Each call makes a new visitor object.
        target.gameObject.SendMessage("OnTriggerEnter", Make<BoxCollider>("visitor", tag));
    }
}
