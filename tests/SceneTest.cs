using UnityEngine;
using Xunit;

// The scene, VisibleMeneger, RPGGOTransformsManager and the input manager are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests that run the example scene: each starts from a new scene and drives it with
/// the example's own commands.
/// </summary>
public abstract class SceneTest
{
    protected readonly ExampleScene Scene = ExampleScene.Build();
    protected readonly Program Example;

    protected SceneTest()
    {
        Example = new Program(Scene);
        Host.Step();
    }

    protected void Run(params string[] commands)
    {
        foreach (string command in commands)
            Assert.True(Example.Execute(command), command);
    }
}
