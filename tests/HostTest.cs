using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static (one scene, one clock, one input): tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the example host as a user does and reads what the scripts logged.
public abstract class HostTest
{
    readonly StringWriter log = new StringWriter();
    protected Host host;

    protected void Start(string scene = null)
    {
        Console.SetOut(log);
        host = new Host(scene);
    }

    protected void Run(params string[] lines)
    {
        foreach (var line in lines) host.Run(line);
    }

    protected string Log() { var s = log.ToString(); log.GetStringBuilder().Clear(); return s; }
    protected static GameObject Obj(string name) => Host.Find(name);
    protected static bool On(string name) => Host.Find(name).activeInHierarchy;

    // The Wild and Birds scenes' controller, narration and models.
    protected static Controller Controller => Obj("Controller").GetComponent<Controller>();
    protected static AudioSource Narration => Obj("Narration").GetComponent<AudioSource>();
    protected static GameObject Model(string card) => Controller.models.First(m => m.name == card);
}
