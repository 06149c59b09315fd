/*
 * Checks how the character is built from a model and how the RPG engine rules work for carrying,
 * health, containers and the transform-to-object registry. The scene tests compare renderers on
 * the spawned clone, on the source model and on the TestPuppet. The other tests build engine
 * objects directly and set private fields through ExampleScene.Set to create container limits.
 * Expected values are exact, so each assertion also records a number the rules produce.
 */
using System.Linq;
using UnityEngine;
using TPC_Controller;
using AdapterRPGtoTPC;
using DZ_RPG_Engine;
using Xunit;

public class RPGTests : SceneTest
{
    /// <summary>
    /// The lookup finds the named child's SkinnedMeshRenderer directly under the model root.
    /// </summary>
    static SkinnedMeshRenderer Part(GameObject model, string name) { return model.transform.Find(name).GetComponent<SkinnedMeshRenderer>(); }

    [Fact]
    public void TheCreatePointSpawnsTheGivenBodyAndThePuppetGetsItToo()
    {
        GameObject spawned = GameObject.Find("baseTPC_Charcter(Clone)");
        SkinnedMeshRenderer source = Part(Scene.BodyModel, "body"), body = Part(spawned, "body"), puppet = Scene.TestBody.GetComponent<SkinnedMeshRenderer>();
        Assert.True(spawned.transform.position == new Vector3(-5, 0, 5));
        // The spawned body gets its own mesh copy, named after the source with "(Clone)" appended,
        // rather than sharing the source mesh.
        Assert.NotSame(source.sharedMesh, body.sharedMesh);
        Assert.Equal(source.sharedMesh.name + "(Clone)", body.sharedMesh.name);
        Assert.Equal("NewBodyMaterial", body.sharedMaterial.name);
        Assert.Equal(new[] { "Hips", "Spine", "Head" }, body.bones.Select(b => b.name));
        // Every bone of the spawned body is rooted at the spawned character, so the skin follows
        // that character's hierarchy and not the source model's.
        Assert.All(body.bones, b => Assert.Same(spawned.transform, b.root));
        Assert.Same(Scene.BodyModel.GetComponent<Animator>().avatar, spawned.GetComponent<Animator>().avatar);

        Assert.Equal(body.sharedMesh.name, puppet.sharedMesh.name);
        // The puppet gets a mesh with the same name but keeps the source material, while the
        // spawned body uses NewBodyMaterial.
        Assert.Same(source.sharedMaterial, puppet.sharedMaterial);
        Assert.All(puppet.bones, b => Assert.Equal("TestPuppet", b.root.name));
        Assert.Same(Scene.BodyModel.GetComponent<Animator>().avatar, puppet.GetComponentInParent<Animator>().avatar);
    }

    [Fact]
    public void ClothAndHairAreReplacedWithBonesMatchedByNameOrHidden()
    {
        Transform human = GameObject.Find("baseTPC_Charcter(Clone)").transform;
        Avatar avatar = human.GetComponent<Animator>().avatar;
        SkinnedMeshRenderer cloth = Part(Scene.BodyModel, "cloth"), hair = Part(Scene.BodyModel, "hair");
        // The cloth bones are reordered to the source's third and first bones. The assertions
        // below show the dressed copy gets the human's Head and Hips in that same order, so the
        // bones are matched by name.
        cloth.bones = new[] { cloth.bones[2], cloth.bones[0] };
        // The model's avatar is replaced before dressing. The check later confirms that dressing
        // leaves the human's existing avatar untouched.
        Scene.BodyModel.GetComponent<Animator>().avatar = new Avatar();
        Material coat = new Material { name = "Coat" }, curls = new Material { name = "Curls" };
        CharacterBuilderStatic.DressCloth(human, cloth, coat);
        CharacterBuilderStatic.SwithHair(human, hair, curls);

        SkinnedMeshRenderer dressed = Part(human.gameObject, "cloth"), combed = Part(human.gameObject, "hair");
        Assert.Equal(cloth.sharedMesh.name + "(Clone)", dressed.sharedMesh.name);
        Assert.Same(coat, dressed.sharedMaterial);
        Assert.Same(human.Find("Hips").Find("Spine").Find("Head"), dressed.bones[0]);
        Assert.Same(human.Find("Hips"), dressed.bones[1]);
        Assert.Equal(hair.sharedMesh.name + "(Clone)", combed.sharedMesh.name);
        Assert.Same(curls, combed.sharedMaterial);
        Assert.Same(avatar, human.GetComponent<Animator>().avatar);

        // Passing null instead of a renderer hides the cloth and hair objects rather than removing
        // them, and the body stays active.
        CharacterBuilderStatic.DressCloth(human, null, null);
        CharacterBuilderStatic.SwithHair(human, null, null);
        Assert.False(dressed.gameObject.activeSelf);
        Assert.False(combed.gameObject.activeSelf);
        Assert.True(Part(human.gameObject, "body").gameObject.activeSelf);
    }

    [Fact]
    public void HumanCharacterPaysForRecoveryAndHunger()
    {
        HumanCharacter human = new HumanCharacter();
        human.CurrentEndurence = 4;
        // Satiety starts at 10. Raising endurance from 4 to 9 costs 0.05 of satiety, and raising
        // it from 9 to 10 costs another 0.01.
        Assert.Equal(10f, human.CurrentSatiety);
        human.CurrentEndurence = 9;
        Assert.Equal(9.95f, human.CurrentSatiety, 4);
        human.CurrentEndurence = 10;
        Assert.Equal(9.94f, human.CurrentSatiety, 4);
        human.CurrentEndurence = 30;
        // Endurance is capped at 10. Setting it to 30 while already at 10 leaves satiety at 9.94.
        Assert.Equal(10f, human.CurrentEndurence);
        Assert.Equal(9.94f, human.CurrentSatiety, 4);
        human.CurrentEndurence = -20;
        Assert.Equal(-5f, human.CurrentEndurence);
        human.Update(1);
        // Endurance does not go below -5. Update(1) then recovers 0.2 of it, giving -4.8.
        Assert.Equal(-4.8f, human.CurrentEndurence, 4);
        human.CurrentSatiety = -2;
        Assert.Equal(0f, human.CurrentSatiety);
        // Satiety is clamped at 0, and setting it to -2 leaves health at 8.
        Assert.Equal(8f, human.CurrentHealth);
    }

    [Fact]
    public void CarryingSetsTheCarrierAndBlocksConflictingSlots()
    {
        HumanCharacter human = new HumanCharacter();
        Weapon sword = new Weapon(WeaponType.oneHand, 3), dagger = new Weapon(WeaponType.oneHand, 1), axe = new Weapon(WeaponType.twoHand, 5);
        // A one-hand sword can go in the right hand or on the left belt.
        Assert.Equal(new[] { CarringType.inRightHand, CarringType.onLeftBelt }, human.ClosedOnHuman.GetPosibleCarrings(sword));
        Assert.True(human.ClosedOnHuman.TryCarryObject(CarringType.inRightHand, sword));
        Assert.Same(human, sword.CarredBy);
        Assert.Equal(new[] { CarringType.onLeftBelt }, human.ClosedOnHuman.GetPosibleCarrings(dagger));
        // While the sword is held in the right hand, a dagger can go only on the left belt. An axe
        // can go only on the spine, because inBothHands is blocked.
        Assert.Equal(new[] { CarringType.onSpineRightToLeft }, human.ClosedOnHuman.GetPosibleCarrings(axe));

        Assert.True(human.ClosedOnHuman.Breake(sword));
        Assert.Null(sword.CarredBy);
        // Breaking a carry clears CarredBy. A second call on the same object returns false.
        Assert.False(human.ClosedOnHuman.Breake(sword));
        human.ClosedOnHuman.TryCarryObject(CarringType.inBothHands, axe);
        // With the axe in both hands, the sword again has only the left belt left.
        Assert.Equal(new[] { CarringType.onLeftBelt }, human.ClosedOnHuman.GetPosibleCarrings(sword));
    }

    [Fact]
    public void WeaponSlotsFollowTheTypeAndAnAttackHurtsAHuman()
    {
        Assert.Equal(new[] { CarringType.inLeftHand, CarringType.onSpineLeftToRight }, new Weapon(WeaponType.sheld, 1).CarringTypes);
        Assert.Equal(new[] { CarringType.inBothHands, CarringType.onSpineRightToLeft }, new Weapon(WeaponType.twoHand, 1).CarringTypes);
        Assert.Equal(new[] { CarringType.inBothHands, CarringType.onSpineLeftToRight }, new Weapon(WeaponType.bow, 1).CarringTypes);
        Assert.Equal(new[] { CarringType.inBothHands, CarringType.onSpineLeftToRight }, new Weapon(WeaponType.crossbow, 1).CarringTypes);
        // An undefined weapon type still gets inBothHands as its only slot.
        Assert.Equal(new[] { CarringType.inBothHands }, new Weapon((WeaponType)99, 1).CarringTypes);

        HumanCharacter human = new HumanCharacter();
        new Weapon(WeaponType.oneHand, 3).Attack(human);
        // An attack with damage 3 leaves a new human at health 7.
        Assert.Equal(7f, human.CurrentHealth);
    }

    [Fact]
    public void ContainersTakeWhatFitsAndWeighTheirContents()
    {
        RPGGameObject chest = new RPGGameObject(), bag = new RPGGameObject(), coin = new RPGGameObject(), stone = new RPGGameObject();
        // A container whose limits were never set rejects even a coin.
        Assert.False(chest.TryPutObject(coin));
        ExampleScene.Set(chest, "_massConditionForContainer", 11f);
        ExampleScene.Set(chest, "_sizeConditionForContainer", 1f);
        ExampleScene.Set(bag, "_massConditionForContainer", 10f);
        ExampleScene.Set(bag, "_sizeConditionForContainer", 1f);

        Assert.True(bag.TryPutObject(coin));
        Assert.Same(bag, coin.InOtherContainer);
        // A coin already inside the bag cannot be put into the chest as well.
        Assert.False(chest.TryPutObject(coin));
        Assert.True(chest.TryPutObject(bag));
        Assert.Equal(9f, chest.Mass);
        Assert.False(bag.TryPutObject(stone));
        Assert.False(chest.TryPutObject(stone));
        ExampleScene.Set(stone, "_size", 2f);
        ExampleScene.Set(chest, "_massConditionForContainer", 20f);
        // A stone of size 2 is rejected even after the chest's mass limit is raised to 20, because
        // the size limit is still 1.
        Assert.False(chest.TryPutObject(stone));
    }

    [Fact]
    public void TheTransformsManagerMapsTransformsToRPGObjects()
    {
        Transform crate = Scene.Crate.transform;
        RPGGameObject box = new RPGGameObject();
        Assert.Null(RPGGOTransformsManager.GetRPGGO(crate));
        RPGGOTransformsManager.Add(crate, box);
        Assert.Same(box, RPGGOTransformsManager.GetRPGGO(crate));
        Assert.True(RPGGOTransformsManager.TryGetRPGGO(crate, out RPGGameObject found));
        Assert.Same(box, found);
        // Adding a second object for a transform that is already registered throws
        // ArgumentException.
        Assert.Throws<System.ArgumentException>(() => RPGGOTransformsManager.Add(crate, new RPGGameObject()));
        RPGGOTransformsManager.Remove(crate);
        // After Remove, the transform is no longer mapped, and TryGetRPGGO reports false.
        Assert.False(RPGGOTransformsManager.TryGetRPGGO(crate, out found));
    }
}
