using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, shared by every test: run them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the host anew in the main menu and drives it with the host's commands.</summary>
public abstract class HostTest
{
    readonly StringWriter output = new StringWriter();
    readonly Host host;

    protected HostTest()
    {
        Console.SetOut(output);
        host = new Host();
    }

    protected string Output => output.ToString();

    /// <summary>Runs the commands and returns what they printed.</summary>
    protected string Run(params string[] commands)
    {
        int start = output.GetStringBuilder().Length;
        foreach (var command in commands) host.Run(command);
        return output.ToString().Substring(start);
    }

    protected string Play(int level = 1) => Run("click Levels", "click Level" + level, "wait 0.1");

    protected static GameObject Find(string name) => Engine.FindAll(name).Single();

    protected static Vector2 Velocity => Find("Player").GetComponent<Rigidbody2D>().velocity;

    protected static EPlayerState State => Find("Player").GetComponent<PlayerController>().GetPlayerState();

    protected static float CameraX => Find("Main Camera").transform.position.x;
}
