/*
 * Exercises melee combat with the enemy's AI switched off, so it stands where it is placed and
 * does not fight back. Attacks are started either by clicking the UI buttons or by starting an
 * AttackInteraction from the player directly, and blocks by starting a BlockInteraction. Each test
 * then reads the RPG health and endurance, the Human's active interactions and the attack and jump
 * buttons. Hit timing is checked against Run waits, so a change to a weapon's delay or duration
 * shifts these results.
 */
using System.Linq;
using UnityEngine;
using AdapterRPGtoTPC;
using DZ_RPG_Engine;
using TPC_Controller;
using TPC_Controller.AI;
using TPC_Controller.PelveDor;
using Xunit;

public class CombatTests : SceneTest
{
    /// <summary>
    /// xUnit builds a new instance for every test, so each test starts with the enemy passive. The
    /// last test switches the AI back on itself.
    /// </summary>
    public CombatTests()
    {
        Scene.Enemy.GetComponent<AICharacterAdapter>().enabled = false;
        Scene.Enemy.GetComponent<AIController>().enabled = false;
    }

    static Human HumanOf(GameObject character) => Program.Data(character).HumanInteractiveObject;

    static HumanCharacter Rpg(GameObject character) => (HumanCharacter)RPGGOTransformsManager.GetRPGGO(character.transform);

    static MeleeWeapon Weapon(float duration = 1, float delay = 0.3f) => new MeleeWeapon(1.5f, 3, duration, delay, 30, 2, null);

    /// <summary>
    /// Moves the enemy straight to the given point and swings the player's weapon forward. The
    /// 0.4-second wait passes the default 0.3-second delay of Weapon(), so any hit has landed when
    /// Swing returns.
    /// </summary>
    void Swing(Vector3 enemyAt, MeleeWeapon weapon = null)
    {
        Scene.Enemy.transform.position = enemyAt;
        new AttackInteraction(HumanOf(Scene.Player), weapon ?? Weapon(), TPCActionAttack.AttackTypes.toForward).Start();
        Run("wait 0.4");
    }

    [Fact]
    public void AnArmedClickSwingsAndHitsTheEnemyAfterTheWeaponsDelay()
    {
        // The attack buttons stay hidden until the player is armed by Fire3 and the take.
        Assert.DoesNotContain(Scene.AttackButtons, b => b.enabled);
        Run("wait 0.2", "press Fire3", "wait 1.5");
        Assert.All(Scene.AttackButtons, b => Assert.True(b.enabled));
        Run("place Enemy 0.5 0 2.5", "click Attack_toForward");
        // Endurance is spent as soon as the click is handled, before the hit lands.
        Assert.Equal(7, Rpg(Scene.Player).CurrentEndurence);
        Assert.Contains(HumanOf(Scene.Player).ActiveInteractions, i => i is AttackInteraction);
        // The hit lands between 0.26 and 0.32 seconds after the click and takes 3 health.
        // TPCCharacterParameters shows the same value as the RPG character.
        Run("wait 0.26");
        Assert.Equal(10, Rpg(Scene.Enemy).CurrentHealth);
        Run("wait 0.06");
        Assert.Equal(7, Rpg(Scene.Enemy).CurrentHealth);
        Assert.Equal(7, Scene.Enemy.GetComponent<TPCCharacterParameters>().CurrentHealth);
    }

    [Fact]
    public void ASwingHitsOnceOnlyTargetsInItsConeAndReachButNeverTheAttacker()
    {
        // The first swing hits once, from 10 to 7. The extra 0.7 seconds run past the 1-second
        // duration with no second hit.
        Swing(new Vector3(0, 0, 1.2f));
        Run("wait 0.7");
        Assert.Equal(7, Rpg(Scene.Enemy).CurrentHealth);
        // An enemy at x 0.5 is still hit, down to 4. The swings from here to the short one all
        // miss: 0.8 to the side, beside, behind, 2 ahead, and a weapon whose 0.2-second duration
        // ends before its 0.3-second delay.
        Swing(new Vector3(0.5f, 0, 1.2f));
        Assert.Equal(4, Rpg(Scene.Enemy).CurrentHealth);
        Swing(new Vector3(0.8f, 0, 1.2f));
        Swing(new Vector3(1.2f, 0, 0));
        Swing(new Vector3(0, 0, -1.2f));
        Swing(new Vector3(0, 0, 2));
        Swing(new Vector3(0, 0, 1.2f), Weapon(duration: 0.2f, delay: 0.3f));
        Assert.Equal(4, Rpg(Scene.Enemy).CurrentHealth);
        Assert.Equal(10, Rpg(Scene.Player).CurrentHealth);
    }

    [Fact]
    public void ABlockCutsFrontalDamageByItsPowerForOneSecond()
    {
        // Turned to face the player, the blocking enemy takes 1 of the 3 damage (10 to 9), and a
        // damage of 1 is cut to 0 rather than going negative.
        Scene.Enemy.transform.rotation = Quaternion.Euler(0, 180, 0);
        BlockInteraction block = new BlockInteraction(HumanOf(Scene.Enemy), Weapon());
        block.Start();
        Swing(new Vector3(0, 0, 1.2f));
        Assert.Equal(9, Rpg(Scene.Enemy).CurrentHealth);
        Assert.Equal(0, block.RecalculateDamag(1, Vector3.forward));
        // Facing away, the enemy takes the full 3 (9 to 6). The block is still active 0.8 seconds
        // in and gone by 1.05.
        Scene.Enemy.transform.rotation = Quaternion.identity;
        Swing(new Vector3(0, 0, 1.2f));
        Assert.Equal(6, Rpg(Scene.Enemy).CurrentHealth);
        Assert.Contains(block, HumanOf(Scene.Enemy).ActiveInteractions);
        Run("wait 0.25");
        Assert.DoesNotContain(block, HumanOf(Scene.Enemy).ActiveInteractions);
    }

    [Fact]
    public void ASwingOrBlockStillRunningIsNotStartedAgain()
    {
        // While the first attack runs, the second forward click and the block click are ignored,
        // and endurance is charged only once.
        Run("wait 0.2", "press Fire3", "wait 1.5", "click Attack_toForward", "click Attack_toForward", "click Attack_block");
        Assert.Single(HumanOf(Scene.Player).ActiveInteractions.OfType<AttackInteraction>());
        Assert.Empty(HumanOf(Scene.Player).ActiveInteractions.OfType<BlockInteraction>());
        Assert.Equal(7, Rpg(Scene.Player).CurrentEndurence);
        // After the attack ends, the block starts, and the following forward and block clicks are
        // ignored in the same way.
        Run("wait 1.05", "click Attack_block", "click Attack_toForward", "click Attack_block");
        Assert.Single(HumanOf(Scene.Player).ActiveInteractions.OfType<BlockInteraction>());
        Assert.Empty(HumanOf(Scene.Player).ActiveInteractions.OfType<AttackInteraction>());
    }

    [Fact]
    public void AttackButtonsHideWithoutEnduranceAndComeBackAsItRegenerates()
    {
        Run("wait 0.2", "press Fire3", "wait 1.5");
        // With endurance set to 3, the buttons are hidden after one attack. Within a second
        // regeneration brings endurance above zero and the buttons back.
        Rpg(Scene.Player).CurrentEndurence = 3;
        Run("click Attack_toForward", "wait 0.1");
        Assert.DoesNotContain(Scene.AttackButtons, b => b.enabled);
        Run("wait 1");
        Assert.True(Rpg(Scene.Player).CurrentEndurence > 0);
        Assert.All(Scene.AttackButtons, b => Assert.True(b.enabled));
    }

    [Fact]
    public void DamageLowersRpgHealthAndAtZeroTheCharacterDiesAndStopsActing()
    {
        Run("wait 0.2", "press Fire3", "wait 1.5");
        HitBox hitBox = Scene.Player.GetComponent<HitBox>();
        // 4 and then 6 damage take the full 10 health. The character is marked dead, its ragdoll
        // state is dead and its animator is off.
        hitBox.Damage(HumanOf(Scene.Enemy), 4, Vector3.forward);
        Assert.Equal(6, Rpg(Scene.Player).CurrentHealth);
        Assert.True(Program.Data(Scene.Player).AbilityActivData.IsAlive);
        hitBox.Damage(HumanOf(Scene.Enemy), 6, Vector3.forward);
        DataTPC data = Program.Data(Scene.Player);
        Assert.False(data.AbilityActivData.IsAlive);
        Assert.Equal(DataTPC.RagdollState.dead, data.CurrentRagdollState);
        Assert.False(data.AnimatorTPC.enabled);

        Vector3 at = Scene.Player.transform.position;
        // A dead player no longer moves on a drag and gets no attack or jump buttons. Further
        // damage leaves health at 0 rather than going below it.
        Run("touch", "drag 0 100", "wait 0.5");
        Assert.Equal(at, Scene.Player.transform.position);
        Assert.DoesNotContain(Scene.AttackButtons, b => b.enabled);
        Assert.False(Scene.JumpButton.enabled);
        hitBox.Damage(HumanOf(Scene.Enemy), 3, Vector3.forward);
        Assert.Equal(0, Rpg(Scene.Player).CurrentHealth);
    }

    [Fact]
    public void CharacterParametersLowerHealthAndDestroyTheDeadCharacterFiveSecondsLater()
    {
        Scene.Enemy.GetComponent<AIController>().enabled = true;
        Scene.Enemy.GetComponent<AICharacterAdapter>().enabled = true;
        Run("wait 0.5");
        TPCCharacterParameters parameters = Scene.Enemy.GetComponent<TPCCharacterParameters>();
        HitBox hitBox = Scene.Enemy.GetComponent<HitBox>();
        // The character parameters follow the same 4 and 6 damage down to 0.
        hitBox.Damage(HumanOf(Scene.Player), 4, Vector3.forward);
        Assert.Equal(6, parameters.CurrentHealth);
        hitBox.Damage(HumanOf(Scene.Player), 6, Vector3.forward);
        Assert.Equal(0, parameters.CurrentHealth);
        Assert.Equal(DataTPC.RagdollState.dead, Program.Data(Scene.Enemy).CurrentRagdollState);
        Vector3 at = Scene.Enemy.transform.position;
        // The dead enemy keeps its position through 4.9 seconds and is destroyed by 5.05, after
        // which it compares equal to null.
        Run("wait 4.9");
        Assert.Equal(at, Scene.Enemy.transform.position);
        Run("wait 0.15");
        Assert.True(Scene.Enemy == null);
    }
}
