/*
 * Tests taking, releasing and dropping a sword through Fire3, Cancel and the UI interaction
 * buttons. Each test checks several layers of state at once: the Human's active interactions,
 * where the sword is parented, its rigidbody and collider, the RPG character's carried objects and
 * the hold animation type in Program.Data. The last test also feeds an interaction list straight
 * to the static listener to show that the buttons follow it.
 */
using UnityEngine;
using AdapterRPGtoTPC;
using DZ_RPG_Engine;
using TPC_Controller;
using TPC_Controller.PelveDor;
using TPC_Controller.UI;
using Xunit;

public class InteractionTests : SceneTest
{
    /// <summary>
    /// Read again on every use, so each assert sees the interactions active at that moment.
    /// </summary>
    Interaction[] Active => Program.Data(Scene.Player).HumanInteractiveObject.ActiveInteractions;

    HumanCharacter Rpg => (HumanCharacter)RPGGOTransformsManager.GetRPGGO(Scene.Player.transform);

    [Fact]
    public void Fire3NearASwordWalksToItAndTakesItIntoTheRightHand()
    {
        // Fire3 starts a single right-hand take. Within 1.5 seconds the player has walked past z
        // 1, and the take has been replaced by a hold of the sword.
        Run("wait 0.2", "press Fire3");
        Assert.Equal(TakingTypes.inRightHand, Assert.IsType<TakeInteraction>(Assert.Single(Active)).TakingType);
        Run("wait 1.5");
        Assert.True(Scene.Player.transform.position.z > 1);
        Assert.Same(Scene.Player.transform.Find("RightHand"), Scene.Sword1.transform.parent);
        // While held, the sword's rigidbody is kinematic and its collider is off.
        Assert.True(Scene.Sword1.GetComponent<Rigidbody>().isKinematic);
        Assert.False(Scene.Sword1.GetComponent<Collider>().enabled);
        HoldInteraction hold = Assert.IsType<HoldInteraction>(Assert.Single(Active));
        Assert.Equal(TakingTypes.inRightHand, hold.TakingType);
        Assert.Same(Scene.Sword1.transform, hold.SubmessiveObject.ObjTransform);
        Assert.Equal(CarringType.inRightHand, Assert.Single(Rpg.ClosedOnHuman.AllCarringObjects).UsedClosingType);
        Assert.Equal((int)HoldAnimationTypes.oneHandSword, Program.Data(Scene.Player).HoldAnimationType);
    }

    [Fact]
    public void TheNoneTakeReleasesTheSwordIntoTheSceneWithPhysicsOn()
    {
        // A second Fire3 while holding adds a take of type none. A second later the sword is
        // unparented with physics on, and nothing is active or carried.
        Run("wait 0.2", "press Fire3", "wait 1.5", "press Fire3");
        Assert.Contains(Active, i => i is TakeInteraction && ((TakeInteraction)i).TakingType == TakingTypes.none);
        Run("wait 1");
        Assert.Null(Scene.Sword1.transform.parent);
        Assert.False(Scene.Sword1.GetComponent<Rigidbody>().isKinematic);
        Assert.True(Scene.Sword1.GetComponent<Collider>().enabled);
        Assert.Empty(Active);
        Assert.Empty(Rpg.ClosedOnHuman.AllCarringObjects);
        Assert.Equal((int)HoldAnimationTypes.neutral, Program.Data(Scene.Player).HoldAnimationType);
    }

    [Fact]
    public void CancelStartsADropThatEndsOnlyTheHold()
    {
        // Cancel clears the hold, the RPG carrying list and the hold animation at once, yet the
        // sword stays parented to the right hand.
        Run("wait 0.2", "press Fire3", "wait 1.5", "press Cancel");
        Assert.Empty(Active);
        Assert.Empty(Rpg.ClosedOnHuman.AllCarringObjects);
        Assert.Equal((int)HoldAnimationTypes.neutral, Program.Data(Scene.Player).HoldAnimationType);
        Assert.Same(Scene.Player.transform.Find("RightHand"), Scene.Sword1.transform.parent);
    }

    [Fact]
    public void TheButtonsAndThePanelFollowTheAvailableInteractions()
    {
        // The pick-up button is hidden at start and shown after 0.2 seconds. A single
        // UseObjectButton is placed at the sword's screen position.
        Assert.False(Scene.PickUpButton.enabled);
        Run("wait 0.2");
        Assert.True(Scene.PickUpButton.enabled);
        Assert.False(Scene.HoldButton.enabled);
        UseObjectButton button = Assert.Single(Scene.UsePanel.GetComponentsInChildren<UseObjectButton>());
        Assert.Equal(TakingTypes.inRightHand, Assert.IsType<TakeInteraction>(button.InteractionOnClick).TakingType);
        Assert.Equal(Camera.main.WorldToScreenPoint(Scene.Sword1.transform.position), button.transform.position);

        // Clicking that button starts the take, and 0.1 seconds later the button and the pick-up
        // button are gone.
        Run("click UseObjectButton(Clone)");
        Assert.IsType<TakeInteraction>(Assert.Single(Active));
        Run("wait 0.1");
        Assert.False(Scene.PickUpButton.enabled);
        Assert.Empty(Scene.UsePanel.GetComponentsInChildren<UseObjectButton>());

        Human human = Program.Data(Scene.Player).HumanInteractiveObject;
        TakebleObject sword = (TakebleObject)Scene.Sword2.GetComponent<MeleeWeaponInteractiveObject>().GetInteractiveObject();
        // A list holding only a hold-type take, sent straight to the static listener, shows the
        // hold button and hides pick-up.
        TPCStaticActionListner.OnEvent(new TPCEvent(TPCEventTypes.avalibleInteractions,
            new Interaction[] { new TakeInteraction(Program.Data(Scene.Player), TakingTypes.hold, human, sword) }));
        Assert.True(Scene.HoldButton.enabled);
        Assert.False(Scene.PickUpButton.enabled);
    }
}
