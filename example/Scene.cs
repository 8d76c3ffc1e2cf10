// Plays the engine's part: lays out the scene that Unity would load, with the real scripts, and
// runs its frames through the stand-in. Start: dotnet run -- PROGRESS HEALTH
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scene objects directly, before any Engine.Frame runs.
/// </summary>
static class Scene
{
    /// <summary>
    /// Places the object on the z axis and sets its active state before the first Engine.Frame, so
    /// an inactive one gets no Start or Update until something activates it.
    /// </summary>
    static GameObject Make(string name, float z, bool active)
    {
        var g = new GameObject(name);
        g.transform.position = new Vector3(0, 0, z);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Adds an Animator and an AudioSource before any frame runs, so both are on the object by the
    /// time the script T first runs; returns that script, not the object.
    /// </summary>
    static T Monster<T>(string name, float z, bool active) where T : MonoBehaviour, new()
    {
        var g = Make(name, z, active);
        g.AddComponent<Animator>();
        g.AddComponent<AudioSource>();
        return g.AddComponent<T>();
    }

    /// <summary>
    /// Joins the names whose Animator bool is true, e.g. "M_Walk" when only that one is set, or ""
    /// when none is; c's object must have an Animator, since GetComponent gives null otherwise.
    /// </summary>
    static string Flags(Component c, params string[] names) => string.Join(",", names.Where(c.GetComponent<Animator>().GetBool));

    static int Main(string[] args)
    {
        // Exactly two arguments, an int and a float; anything else prints usage and exits with 2
        // before any object or PlayerPrefs value is made.
        if (args.Length != 2 || !int.TryParse(args[0], out int progress) || !float.TryParse(args[1], out float health))
        {
            Console.WriteLine("usage: dotnet run -- PROGRESS HEALTH");
            return 2;
        }
        // Stored before any Engine.Frame, so both values are already in PlayerPrefs when the
        // scripts first run.
        PlayerPrefs.SetInt("Progress", progress);
        PlayerPrefs.SetFloat("Health", health);

        // The only Player-tagged object, left at the origin, which every nearest-orc distance
        // below is measured from.
        var player = new GameObject("Player") { tag = "Player" }.AddComponent<Collider>();
        var keys = new GameObject("Keys").AddComponent<keyactivator>();
        // Eight hidden keys and two hidden doors, so the first printout lists only the ones
        // switched on during the first frame.
        keys.keys = Enumerable.Range(0, 8).Select(i => Make("key" + i, 0, false)).ToArray();
        keys.door1 = Make("door1", 0, false);
        keys.door2 = Make("door2", 0, false);
        var trigger = new GameObject("Trigger").AddComponent<orcActivatorScript>();
        // The lone orc sits at z = -5, and orc1 to orc7 below at z = -6 to -12 (orc i at -5 - i),
        // all hidden.
        var orc = Monster<smallMonster>("orc", -5, false);
        trigger.orcMonster = orc.gameObject;
        var triggerL4 = new GameObject("TriggerL4").AddComponent<orcActivatorScriptL4>();
        var orcs = Enumerable.Range(1, 7).Select(i => Monster<smallMonster>("orc" + i, -5 - i, false)).ToArray();
        triggerL4.orcMonster1 = orcs[0].gameObject;
        triggerL4.orcMonster2 = orcs[1].gameObject;
        triggerL4.orcMonster3 = orcs[2].gameObject;
        triggerL4.orcMonster4 = orcs[3].gameObject;
        triggerL4.orcMonster5 = orcs[4].gameObject;
        triggerL4.orcMonster6 = orcs[5].gameObject;
        triggerL4.orcMonster7 = orcs[6].gameObject;
        triggerL4.health = Make("health", 3, false);
        // Unlike the orcs, the final monster starts active at z = -10, so its scripts run from the
        // first frame.
        var final = Monster<monsterFinal>("final", -10, true);
        var info = new GameObject("Info").AddComponent<Info>();
        info.txtStory = info.gameObject.AddComponent<Text>();
        var creature = new GameObject("creature").AddComponent<Animation>();
        creature.gameObject.AddComponent<character>();

        // First frame: each active object's scripts get Start, then Update, in scene order.
        Engine.Frame();
        var shown = keys.keys.Append(keys.door1).Append(keys.door2).Where(g => g.activeSelf);
        Console.WriteLine("shown: " + string.Join(" ", shown.Select(g => g.name)));
        // SendMessage calls OnTriggerEnter on every script of the trigger object by reflection,
        // standing in for a physics contact with the player.
        trigger.gameObject.SendMessage("OnTriggerEnter", player);
        triggerL4.gameObject.SendMessage("OnTriggerEnter", player);
        // Prepend keeps the lone orc first, so released[0] is it whenever it is active; at least
        // one orc must be active here, since released[0] and First() below need one.
        var released = orcs.Prepend(orc).Where(o => o.gameObject.activeSelf).ToArray();
        Console.WriteLine($"orcs released: {released.Length}, health object released: {triggerL4.health.activeSelf}");
        var bullet = new GameObject("Bullet") { tag = "Bullet" }.AddComponent<Collider>();
        released[0].gameObject.SendMessage("OnCollisionEnter", new Collision { collider = bullet });

        // 720 frames of 1/60 s make twelve seconds; the rest of the body runs only on frames 60,
        // 120, ... 720, printing once per simulated second.
        for (int frame = 1; frame <= 12 * 60; frame++)
        {
            Engine.Frame();
            if (frame % 60 > 0) continue;
            var nearest = released.OrderBy(o => Vector3.Distance(o.transform.position, player.transform.position)).First();
            Console.WriteLine($"{Time.time:0}s: Health {PlayerPrefs.GetFloat("Health"):0.00}"
                + $" | nearest orc {Vector3.Distance(nearest.transform.position, player.transform.position):0.00} [{Flags(nearest, "M_Walk", "M_Attack")}]"
                + $" | final monster {final.transform.position} [{Flags(final, "pose", "run", "attack")}]"
                + $" | creature {(creature.IsPlaying("creature1roar") ? "creature1roar" : "creature1Idle")}");
        }
        Console.WriteLine("story: " + info.txtStory.text);

        // Kills both directly, then runs three more seconds so that any delayed Destroy due in
        // that time removes its object from Engine.scene.
        released[0].MonsterDead();
        final.finalDead();
        for (int frame = 0; frame < 3 * 60; frame++) Engine.Frame();
        Console.WriteLine($"orc gone: {!Engine.scene.Contains(released[0].gameObject)}, final monster hurt: {Flags(final, "hurt") != ""}");
        return 0;
    }
}
