// Drives the game as the start does: its scenes, its typed commands and the stand-in's frame loop.
// The stand-in's state is static, so the tests run one at a time.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    public static void Start()
    {
        Program.output = new StringWriter();
        Program.Start();
    }

    public static void Match()
    {
        Start();
        Do("click PlayButton", "run 0.05");
    }

    public static void Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            Program.Do(line);
        }
    }

    public static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    public static HeroController Hero => Find<HeroController>("hero");

    public static GameManager Game => Find<GameManager>("GameManager");

    public static EvilController Evil => Find<EvilController>("GameManager");

    public static List<GameObject> Named(string name) => Engine.objects.Where(o => o.name == name).ToList();

    /// <summary>
    /// An enemy unit copied from the evil player's prefabs, turned as a placed one is.
    /// </summary>
    public static GameObject Spawn(int unit, float x, float y) => Object.Instantiate(Evil.units[unit], new Vector3(x, y, 0), Quaternion.Euler(0, 0, 180));

    public static void Near(float x, float y, Vector3 position)
    {
        Assert.Equal(x, position.x, 2);
        Assert.Equal(y, position.y, 2);
    }
}
