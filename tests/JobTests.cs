using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    public JobTests()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// Rounds to whole frames, e.g. 3.9 s gives 234 and 0.2 s gives 12, so a product that is
    /// inexact in binary still lands on the intended frame count.
    /// </summary>
    static void Run(double seconds)
    {
        for (int i = 0; i < Math.Round(seconds * 60); i++) Engine.Frame();
    }

    static GameObject Hidden()
    {
        var g = new GameObject();
        g.SetActive(false);
        return g;
    }

    /// <summary>
    /// The object joins Engine.scene active, so a Player made here is what FindGameObjectWithTag
    /// can find.
    /// </summary>
    static Collider Entering(string tag)
    {
        return new GameObject { tag = tag }.AddComponent<Collider>();
    }

    /// <summary>
    /// Each call also adds another Player at the origin and resets Health to 100;
    /// FindGameObjectWithTag returns the earliest active one in the scene.
    /// </summary>
    static T Monster<T>(float x, float z) where T : MonoBehaviour, new()
    {
        Entering("Player");
        PlayerPrefs.SetFloat("Health", 100);
        var g = new GameObject();
        g.transform.position = new Vector3(x, 0, z);
        g.AddComponent<Animator>();
        g.AddComponent<AudioSource>();
        return g.AddComponent<T>();
    }

    /// <summary>
    /// One frame must lower Health by drain within 0.0001, e.g. from 100 to 99.9 for a drain of
    /// 0.1.
    /// </summary>
    static void AssertHealthDrainsPerFrame(float drain)
    {
        float health = PlayerPrefs.GetFloat("Health");
        Engine.Frame();
        Assert.Equal(health - drain, PlayerPrefs.GetFloat("Health"), 0.0001f);
    }

    [Fact]
    public void CreatureIdlesThenRoarsAfterFourSeconds()
    {
        var animation = new GameObject().AddComponent<Animation>();
        animation.gameObject.AddComponent<character>();
        // 234 frames is just short of four seconds; the next 12 frames cross it.
        Run(3.9);
        Assert.True(animation.IsPlaying("creature1Idle"));
        Run(0.2);
        Assert.True(animation.IsPlaying("creature1roar"));
    }

    [Fact]
    public void StoryIsTypedOneLetterEveryTwentiethOfASecond()
    {
        var info = new GameObject().AddComponent<Info>();
        info.txtStory = info.gameObject.AddComponent<Text>();
        Engine.Frame();
        // Reads the private field by reflection to get the full story the typed text is compared
        // against.
        var story = (string)typeof(Info).GetField("text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(info);
        Assert.Equal("W", info.txtStory.text);
        // Half a second at one letter per 0.05 s adds 10 letters to the first, giving 11.
        Run(0.5);
        Assert.Equal(story.Substring(0, 11), info.txtStory.text);
        // Brings the total after the first frame to story.Length * 0.05 s, one letter interval
        // more than the remaining Length - 1 letters need.
        Run(story.Length * 0.05 - 0.5);
        Assert.Equal(story, info.txtStory.text);
    }

    /// <summary>
    /// In the combined list, indices 0 to 7 are the keys and 8 and 9 the doors, so progress 1
    /// expects keys 2 and 3 and progress 4 expects both doors.
    /// </summary>
    [Theory]
    [InlineData(1, new[] { 2, 3 })]
    [InlineData(4, new[] { 8, 9 })]
    public void ProgressShowsItsKeysOrBothDoors(int progress, int[] shown)
    {
        PlayerPrefs.SetInt("Progress", progress);
        var activator = new GameObject().AddComponent<keyactivator>();
        activator.keys = Enumerable.Range(0, 8).Select(i => Hidden()).ToArray();
        activator.door1 = Hidden();
        activator.door2 = Hidden();
        Engine.Frame();
        var all = activator.keys.Append(activator.door1).Append(activator.door2).ToList();
        Assert.Equal(shown, all.Where(g => g.activeSelf).Select(g => all.IndexOf(g)));
    }

    [Theory]
    [InlineData("Player", 1, true)]
    [InlineData("Player", 3, false)]
    [InlineData("Enemy", 1, false)]
    public void TriggerReleasesTheOrcForThePlayerOutsideProgressThree(string tag, int progress, bool released)
    {
        PlayerPrefs.SetInt("Progress", progress);
        var trigger = new GameObject().AddComponent<orcActivatorScript>();
        trigger.orcMonster = Hidden();
        trigger.gameObject.SendMessage("OnTriggerEnter", Entering(tag));
        Assert.Equal(released, trigger.orcMonster.activeSelf);
    }

    [Theory]
    [InlineData(3, true)]
    [InlineData(2, false)]
    public void LevelFourTriggerReleasesSevenOrcsAndHealthAtProgressThree(int progress, bool released)
    {
        PlayerPrefs.SetInt("Progress", progress);
        var trigger = new GameObject().AddComponent<orcActivatorScriptL4>();
        // GetFields returns only public instance fields; the count check ties the test to exactly
        // seven orcs plus the health object, each first set to a hidden object.
        var fields = typeof(orcActivatorScriptL4).GetFields();
        foreach (var field in fields) field.SetValue(trigger, Hidden());
        trigger.gameObject.SendMessage("OnTriggerEnter", Entering("Player"));
        Assert.Equal(8, fields.Length);
        Assert.All(fields, f => Assert.Equal(released, ((GameObject)f.GetValue(trigger)).activeSelf));
    }

    [Fact]
    public void ReleasedOrcTurnsWalksAndDrainsHealth()
    {
        var orc = Monster<smallMonster>(4, 0);
        Monster<smallMonster>(-4, 0);
        var anim = orc.GetComponent<Animator>();
        Run(1);
        // forward.x = sin(yaw) below -0.5 means the orc at x = 4 has turned more than 30 degrees
        // from +z toward -x, where the player stands.
        Assert.True(orc.transform.forward.x < -0.5f);
        Assert.True(anim.GetBool("M_Walk"));
        Run(4);
        // Within 2 units of the origin after five seconds in all.
        Assert.True(Vector3.Distance(orc.transform.position, new Vector3()) < 2);
        Assert.True(anim.GetBool("M_Attack"));
        Assert.False(anim.GetBool("M_Walk"));
        AssertHealthDrainsPerFrame(0.1f);
    }

    [Fact]
    public void FinalMonsterHoldsPoseForFiveSecondsThenRunsAndAttacks()
    {
        Monster<smallMonster>(4, 0);
        var final = Monster<monsterFinal>(0, -8);
        var anim = final.GetComponent<Animator>();
        Run(4.9);
        // After 294 frames the monster has not moved from z = -8 at all.
        Assert.Equal(-8, final.transform.position.z);
        Assert.True(anim.GetBool("pose"));
        Assert.False(anim.GetBool("run"));
        Run(0.2);
        Assert.False(anim.GetBool("pose"));
        Assert.True(anim.GetBool("run"));
        Assert.True(final.transform.position.z > -8);
        Run(4.5);
        Assert.True(anim.GetBool("attack"));
        AssertHealthDrainsPerFrame(1.55f);
    }

    [Fact]
    public void DeadOrcIsRemovedAfterItsDyingAnimationAndFinalMonsterIsHurt()
    {
        var orc = Monster<smallMonster>(0, -10);
        var final = Monster<monsterFinal>(0, -20);
        Engine.Frame();
        orc.MonsterDead();
        final.finalDead();
        Assert.True(orc.GetComponent<Animator>().GetBool("M_Die"));
        Assert.True(orc.GetComponent<Animator>().GetBool("M_Damage"));
        Assert.True(final.GetComponent<Animator>().GetBool("hurt"));
        // 2.4 s after the kill the orc is still in the scene, and by 2.6 s it is gone, so its
        // delayed Destroy falls between.
        Run(2.4);
        Assert.Contains(orc.gameObject, Engine.scene);
        Run(0.2);
        Assert.DoesNotContain(orc.gameObject, Engine.scene);
    }
}
