using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using AdapterRPGtoTPC;
using DZ_RPG_Engine;
using TPC_Controller;
using TPC_Controller.PelveDor;
using TPC_Controller.UI;

/// <summary>
/// The start: plays the host's part. It builds the example scene, then reads one command a line from
/// standard input, delivers it to the scene, runs the frames it asks for and prints what the scene shows.
/// </summary>
public class Program
{
    readonly ExampleScene _scene;
    Vector2 _finger;

    public Program(ExampleScene scene) { _scene = scene; }

    public static void Main()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Program program = new Program(ExampleScene.Build());
        Host.Step();
        Console.WriteLine(program.View());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0) continue;
            Console.WriteLine("> " + line);
            Console.WriteLine(program.Execute(line) ? program.View() : "not a command, or no such shown object: " + line);
        }
    }

    /// <summary>Delivers one command; false, and nothing changed, when the line is not one or names no shown object.</summary>
    public bool Execute(string line)
    {
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float[] n = w.Skip(1).Select(s => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();
        bool numbers(int count, int from = 0) { return n.Length == count + from && n.Skip(from).All(f => !float.IsNaN(f)); }
        MobileJoystick joystick = _scene.Joystick.GetComponent<MobileJoystick>();
        switch (w.Length > 0 ? w[0] : "")
        {
            case "wait" when numbers(1):
                Host.Run(n[0]);
                return true;
            case "press" when w.Length == 2:
                CrossPlatformInputManager.SetButtonDown(w[1]);
                Host.Step();
                CrossPlatformInputManager.SetButtonUp(w[1]);
                return true;
            case "hold" when w.Length == 2:
                CrossPlatformInputManager.SetButtonDown(w[1]);
                return true;
            case "release" when w.Length == 2:
                CrossPlatformInputManager.SetButtonUp(w[1]);
                return true;
            case "touch" when w.Length == 1:
                _finger = joystick.trStick.position;
                joystick.OnPointerDown(new PointerEventData { position = _finger });
                return true;
            case "drag" when numbers(2):
                joystick.OnDrag(new PointerEventData { position = _finger + new Vector2(n[0], n[1]) });
                return true;
            case "lift" when w.Length == 1:
                joystick.OnPointerUp(new PointerEventData { position = _finger });
                return true;
            case "click" when w.Length == 2:
                GameObject clicked = GameObject.Find(w[1]);
                if (clicked == null || clicked.GetComponent<Button>() == null || !clicked.GetComponent<Image>().enabled) return false;
                clicked.GetComponent<Button>().onClick.Invoke();
                return true;
            case "control" when w.Length == 2 && (w[1] == "user" || w[1] == "ai"):
                _scene.Player.GetComponent<HumanAdapter>().ControlledByUser = w[1] == "user";
                return true;
            case "send" when w.Length == 3 && GameObject.Find(w[1]) != null:
                GameObject.Find(w[1]).SendMessage(w[2]);
                return true;
            case "place" when numbers(3, 1) && GameObject.Find(w[1]) != null:
                GameObject.Find(w[1]).transform.position = new Vector3(n[1], n[2], n[3]);
                return true;
            case "camera" when numbers(3):
                _scene.MainCamera.transform.position = new Vector3(n[0], n[1], n[2]);
                return true;
        }
        return false;
    }

    /// <summary>The character's ability data, which the host reads back from its Human.</summary>
    public static DataTPC Data(GameObject character)
    {
        Human human = character.GetComponent<HitBox>().GetInteractiveObject() as Human;
        return human == null ? null : (DataTPC)typeof(Human).GetField("_data", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(human);
    }

    static string V(Vector3 v) { return v.ToString(); }

    public string View()
    {
        StringBuilder b = new StringBuilder();
        b.AppendLine(string.Format("t {0:F2} s", Time.time));
        foreach (GameObject c in new[] { _scene.Player, _scene.Enemy })
        {
            if (c == null) { b.AppendLine("(destroyed)"); continue; }
            DataTPC data = Data(c);
            b.Append(c.name + ": at " + V(c.transform.position) + " facing " + V(c.transform.forward));
            if (data != null)
            {
                b.Append(" | " + data.CurrentAnimationType + (data.isFootsOnGround ? ", on ground" : ", in air"));
                b.Append(" | " + (data.AbilityActivData.IsAlive ? "alive" : "dead") + ", ragdoll " + data.CurrentRagdollState);
                b.Append(" | hold animation " + (HoldAnimationTypes)data.HoldAnimationType);
                b.Append(" | interactions [" + string.Join(", ", data.HumanInteractiveObject.ActiveInteractions.Select(Describe)) + "]");
            }
            HumanCharacter rpg = RPGGOTransformsManager.GetRPGGO(c.transform) as HumanCharacter;
            if (rpg != null)
            {
                b.Append(string.Format(" | health {0:F1} endurance {1:F1} satiety {2:F2}", rpg.CurrentHealth, rpg.CurrentEndurence, rpg.CurrentSatiety));
                b.Append(" | carries [" + string.Join(", ", rpg.ClosedOnHuman.AllCarringObjects.Select(o => o.UsedClosingType.ToString())) + "]");
            }
            TPCCharacterParameters parameters = c.GetComponent<TPCCharacterParameters>();
            if (parameters != null) b.Append(string.Format(" | parameters health {0:F1}", parameters.CurrentHealth));
            UserController user = c.GetComponent<UserController>();
            b.Append(" | " + (user != null ? "user, look target " + (user.LookTarget == null ? "none" : user.LookTarget.name) : "ai"));
            b.AppendLine();
        }
        foreach (GameObject sword in new[] { _scene.Sword1, _scene.Sword2 }.Where(s => s != null))
            b.AppendLine(sword.name + ": at " + V(sword.transform.position) + ", parent " + (sword.transform.parent == null ? "scene" : sword.transform.parent.name)
                + ", kinematic " + sword.GetComponent<Rigidbody>().isKinematic + ", collider " + sword.GetComponent<Collider>().enabled);
        b.AppendLine("Crate: at " + V(_scene.Crate.transform.position) + ", kinematic " + _scene.Crate.GetComponent<Rigidbody>().isKinematic
            + ", collider " + _scene.Crate.GetComponent<Collider>().enabled + ", trigger active " + _scene.Crate.transform.Find("CrateTrigger").gameObject.activeSelf);
        CameraTurner turner = _scene.MainCamera.GetComponent<CameraTurner>();
        b.AppendLine("Camera: at " + V(_scene.MainCamera.transform.position) + " facing " + V(_scene.MainCamera.transform.forward)
            + ", look target " + (turner.LookTarget == null ? "none" : turner.LookTarget.name));
        List<Image> images = new List<Image>(_scene.AttackButtons) { _scene.JumpButton, _scene.PickUpButton, _scene.HoldButton };
        b.AppendLine("UI shown: [" + string.Join(", ", images.Where(i => i.enabled).Select(i => i.name)) + "]");
        b.AppendLine("Use-object buttons: [" + string.Join(", ", _scene.UsePanel.GetComponentsInChildren<UseObjectButton>().Select(u =>
            u.name + " " + (u.InteractionOnClick == null ? "none" : Describe(u.InteractionOnClick)) + " at " + V(u.transform.position))) + "]");
        b.AppendLine(string.Format("Joystick: stick at {0}, Horizontal {1:F2}, Vertical {2:F2}, IsActiveJoy {3}", V(_scene.Joystick.GetComponent<MobileJoystick>().trStick.position),
            CrossPlatformInputManager.GetAxis("Horizontal"), CrossPlatformInputManager.GetAxis("Vertical"), _scene.Joystick.GetComponent<Animator>().GetBool("IsActiveJoy")));
        b.AppendLine("Torch active " + _scene.Torch.activeSelf + " | Water at " + V(_scene.Water.transform.position) + " | ads shown " + Advertisement.shownCount);
        GameObject spawned = GameObject.Find("baseTPC_Charcter(Clone)");
        b.AppendLine("Spawned: " + (spawned == null ? "none" : spawned.name + " at " + V(spawned.transform.position) + ", " + Body(spawned.transform.Find("body")))
            + " | TestBody: " + Body(_scene.TestBody.transform));
        return b.ToString();
    }

    static string Describe(Interaction i)
    {
        string what = i.GetType().Name;
        if (i is TakeInteraction) what += "(" + (i as TakeInteraction).TakingType + ")";
        if (i is HoldInteraction) what += "(" + (i as HoldInteraction).TakingType + ")";
        if (i is AttackInteraction) what += "(" + (i as AttackInteraction).AttackType + ")";
        return what + " " + i.SubmessiveObject.ObjTransform.name;
    }

    static string Body(Transform body)
    {
        SkinnedMeshRenderer r = body.GetComponent<SkinnedMeshRenderer>();
        return "body mesh " + r.sharedMesh.name + ", material " + r.sharedMaterial.name + ", bones [" + string.Join(" ", r.bones.Select(t => t.name + "/" + t.root.name))
            + "], avatar " + body.GetComponentInParent<Animator>().avatar.name;
    }
}
