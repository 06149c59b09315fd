/*
 * Drives the example scene through SceneTest's Run scripts (waits, key presses, placing objects,
 * touch and drag, switching control), then reads the outcome from the RPG registry, the job each
 * AIController is running and the movement axes in Program.Data. The first two tests cover the
 * player's lock-on target as seen by both UserController and CameraTurner. The others follow the
 * enemy AI from taking a sword to walking and attacking, its weapon and target filters, and
 * handing the player between AI and user control. Host.Step is called directly where exactly one
 * frame must pass after an event is added or an object destroyed.
 */
using UnityEngine;
using TPC_Controller;
using TPC_Controller.AI;
using AdapterRPGtoTPC;
using DZ_RPG_Engine;
using Xunit;

public class AITests : SceneTest
{
    /// <summary>
    /// The cast throws InvalidCastException if the object registered for the transform is not a
    /// HumanCharacter.
    /// </summary>
    HumanCharacter Rpg(GameObject go) { return (HumanCharacter)RPGGOTransformsManager.GetRPGGO(go.transform); }
    /// <summary>
    /// The job the character's AIController is running right now; the tests assert null for a
    /// controller that has none.
    /// </summary>
    AbstractAIJob Job(GameObject go) { return go.GetComponent<AIController>().ActiveJob; }

    [Fact]
    public void LockOnPicksANearEnemyAndLetsItGo()
    {
        UserController user = Scene.Player.GetComponent<UserController>();
        CameraTurner turner = Scene.MainCamera.GetComponent<CameraTurner>();
        MoveInterface move = Program.Data(Scene.Player).MoveAxis;
        // Fire3 and 1.5 seconds arm the player with the near sword. The held drag then gives plain
        // forward movement (axes 1 and 0) while nothing is locked on.
        Run("wait 0.2", "press Fire3", "wait 1.5", "touch", "drag 60 100", "wait 0.1");
        Assert.Null(user.LookTarget);
        Assert.Equal(1f, move.ForwardAxis);
        Assert.Equal(0f, move.StrafeAxis);

        // With the enemy near at 0.5, 0, 4.5, the same drag reads 0.5 forward and 0.6 strafe, so
        // the axes are recomputed once a target is locked.
        Run("place Enemy 0.5 0 4.5", "wait 0.1");
        Assert.Same(Scene.Enemy.transform, user.LookTarget);
        Assert.Same(Scene.Enemy.transform, turner.LookTarget);
        Assert.Equal(0.5f, move.ForwardAxis);
        Assert.Equal(0.6f, move.StrafeAxis, 3);
        // Closer, at z 3, the forward axis drops to 0 while the drag is held, and after the lift
        // the camera points at the enemy within one degree.
        Run("place Enemy 0.5 0 3", "wait 0.1", "lift");
        Assert.Equal(0f, move.ForwardAxis);
        Vector3 toEnemy = Scene.Enemy.transform.position - Scene.MainCamera.transform.position;
        Assert.True(Vector3.Angle(Scene.MainCamera.transform.forward, toEnemy) < 1);

        // At z 15 the lock is dropped by both the user controller and the camera turner. It
        // returns at z 3.5, and zero health drops it again.
        Run("place Enemy 0 0 15", "wait 0.1");
        Assert.Null(user.LookTarget);
        Assert.Null(turner.LookTarget);
        Run("place Enemy 0.5 0 3.5", "wait 0.1");
        Assert.Same(Scene.Enemy.transform, user.LookTarget);
        Rpg(Scene.Enemy).CurrentHealth = 0;
        Run("wait 0.1");
        Assert.Null(user.LookTarget);
    }

    [Fact]
    public void LockOnSkipsFarItemsAndDeadEnemies()
    {
        // Sword2 is put far off at 60, 0, 60, and the enemy stands behind the player at z -1.5,
        // where no lock is taken from the scene alone.
        Run("place Sword2 60 0 60", "wait 0.2", "press Fire3", "wait 1.5", "place Enemy 0.3 0 -1.5", "wait 0.1");
        UserController user = Scene.Player.GetComponent<UserController>();
        UserCharacterAdapter adapter = Scene.Player.GetComponent<UserCharacterAdapter>();
        IVisibleItem far = Scene.Sword2.GetComponent<IVisibleItem>(), enemy = Scene.Enemy.GetComponent<IVisibleItem>();
        Assert.Null(user.LookTarget);

        Rpg(Scene.Enemy).CurrentHealth = 0;
        // A single Host.Step is enough for the added event to reach the user controller. A dead
        // enemy alone in the visible list gives no lock.
        adapter.AddTPCEvent(new TPCEvent(TPCEventTypes.visibleItems, new[] { enemy }));
        Host.Step();
        Assert.Null(user.LookTarget);

        Rpg(Scene.Enemy).CurrentHealth = 10;
        // With the far sword first in the list and a living enemy after it, the enemy is locked,
        // so the far item is passed over.
        adapter.AddTPCEvent(new TPCEvent(TPCEventTypes.visibleItems, new[] { far, enemy }));
        Host.Step();
        Assert.Same(Scene.Enemy.transform, user.LookTarget);
    }

    [Fact]
    public void TheEnemyArmsItselfWalksToTheOriginAndAttacks()
    {
        // Within 0.3 seconds the enemy's AI has chosen Sword2 to take. By 2 seconds the sword's
        // grandparent is the enemy and the job has moved on to walking.
        Run("wait 0.3");
        TakeObjectAIJob take = Assert.IsType<TakeObjectAIJob>(Job(Scene.Enemy));
        Assert.Same(Scene.Sword2.transform, take.ObjectForTake.ObjTransform);
        Run("wait 1.7");
        Assert.Same(Scene.Enemy.transform, Scene.Sword2.transform.parent.parent);
        Assert.IsType<MoveToPointAIJob>(Job(Scene.Enemy));
        float distance = Scene.Enemy.transform.position.magnitude;
        Run("wait 1");
        Assert.True(Scene.Enemy.transform.position.magnitude < distance - 1);
        // The loop waits in steps of 0.1 for at most 10 seconds until the player's health falls
        // below its starting 10. An attack can be delayed by the enemy's blocks.
        Run("place Enemy 1.5 0 1.5");
        // The AI attacks or blocks at random, a block lasting a second.
        for (int i = 0; i < 100 && Rpg(Scene.Player).CurrentHealth == 10; i++)
            Run("wait 0.1");
        Assert.Same(Scene.Player.transform, Assert.IsType<AttackAIJob>(Job(Scene.Enemy)).Target);
        Assert.True(Rpg(Scene.Player).CurrentHealth < 10);

        // A target gone ends the attack, and the job leaves the character standing.
        Run("place Enemy 3 0 3", "wait 0.5");
        MoveInterface move = Program.Data(Scene.Enemy).MoveAxis;
        Assert.Equal(0.5f, move.ForwardAxis);
        Object.Destroy(Scene.Player);
        Host.Step();
        Host.Step();
        Assert.IsType<MoveToPointAIJob>(Job(Scene.Enemy));
        Assert.Equal(0f, move.ForwardAxis);
    }

    [Fact]
    public void AnInspectorSetObjectIsTakenFirst()
    {
        Run("control ai");
        // Writes the adapter's _obj field by name, as an inspector value would, and the player's
        // AI must take that object first.
        ExampleScene.Set(Scene.Player.GetComponent<AICharacterAdapter>(), "_obj", Scene.Sword2.transform);
        Run("wait 0.5");
        TakeObjectAIJob take = Assert.IsType<TakeObjectAIJob>(Job(Scene.Player));
        Assert.Same(Scene.Sword2.transform, take.ObjectForTake.ObjTransform);
    }

    [Fact]
    public void TheWeaponSearchSkipsTwoHandedAndCarriedWeapons()
    {
        // With Sword2 unregistered the enemy has nothing to take. Registered again as a two-handed
        // weapon, it is still not chosen.
        RPGGOTransformsManager.Remove(Scene.Sword2.transform);
        Run("wait 0.1");
        Assert.Null(Job(Scene.Enemy));
        RPGGOTransformsManager.Add(Scene.Sword2.transform, new Weapon(WeaponType.twoHand, 3));
        Run("wait 0.5");
        Assert.Null(Job(Scene.Enemy));
        Assert.True(Scene.Enemy.transform.forward.x > 0.5f);
        // The player takes Sword1 and the enemy comes near. After 2.5 seconds the enemy still has
        // no job, Sword1 is still in the player's hand and Sword2 lies unparented.
        Run("wait 0.2", "press Fire3", "wait 1.5", "place Enemy 0.5 0 4.5", "wait 2.5");
        Assert.Null(Job(Scene.Enemy));
        Assert.Same(Scene.Player.transform, Scene.Sword1.transform.parent.parent);
        Assert.Null(Scene.Sword2.transform.parent);
    }

    [Fact]
    public void TheEnemySkipsFriendsAndTheDead()
    {
        Run("wait 2");
        // A FractionMask of 2 makes the player a friend and no attack starts. Back to 1, zero
        // health also blocks the attack until health is restored.
        Rpg(Scene.Player).FractionMask = 2;
        Run("place Enemy 1.5 0 1.5", "wait 0.5");
        Assert.IsNotType<AttackAIJob>(Job(Scene.Enemy));
        Rpg(Scene.Player).FractionMask = 1;
        Rpg(Scene.Player).CurrentHealth = 0;
        Run("wait 0.5");
        Assert.IsNotType<AttackAIJob>(Job(Scene.Enemy));
        Rpg(Scene.Player).CurrentHealth = 10;
        Run("wait 0.5");
        AttackAIJob attack = Assert.IsType<AttackAIJob>(Job(Scene.Enemy));
        // The same job instance is still running 0.1 seconds later, so the attack is not restarted
        // every frame.
        Run("wait 0.1");
        Assert.Same(attack, Job(Scene.Enemy));
    }

    [Fact]
    public void ControlSwitchesBetweenAIAndUser()
    {
        // Under AI control the player arms itself with Sword1 and has no UserController. Switching
        // back removes the AIController, and a drag moves the player more than 1 unit in half a
        // second.
        Run("control ai", "wait 2");
        Assert.Same(Scene.Player.transform, Scene.Sword1.transform.parent.parent);
        Assert.Null(Scene.Player.GetComponent<UserController>());
        Run("control user", "wait 0.1");
        Assert.Null(Scene.Player.GetComponent<AIController>());
        Vector3 start = Scene.Player.transform.position;
        Run("touch", "drag 0 100", "wait 0.5");
        Assert.True(Vector3.Distance(start, Scene.Player.transform.position) > 1);
    }
}
