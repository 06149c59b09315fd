/*
 * Checks, right after the scene starts, that the player's ability tree offers its move, jump,
 * interaction and damage actions, and that UserController made a handler of the matching type for
 * each input action. Both lists are private, so they are read by reflection. The test also checks
 * that the jump button is shown and that the enemy carries the AI controller and adapter.
 */
using System.Collections.Generic;
using System.Reflection;
using TPC_Controller;
using AdapterRPGtoTPC;
using Xunit;

public class CharacterStartTests : SceneTest
{
    static List<TPCAbstractAction> Actions(TPCController controller)
    {
        // GetField gives null when no non-public instance field has that name, so renaming
        // _actions makes this line throw NullReferenceException.
        return (List<TPCAbstractAction>)typeof(TPCController).GetField("_actions", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(controller);
    }

    [Fact]
    public void TheAbilityTreeStartsAndItsActionsReachTheHandlers()
    {
        Run("wait 0.1");
        List<TPCActionTypes> offered = Actions(Scene.Player.GetComponent<TPCController>()).ConvertAll(a => a.ActionType);
        Assert.Contains(TPCActionTypes.move, offered);
        Assert.Contains(TPCActionTypes.inputJump, offered);
        Assert.Contains(TPCActionTypes.getAvalibleInteractions, offered);
        Assert.Contains(TPCActionTypes.damageRecive, offered);
        // The user controller made a handler for each input action; the jump button shows through the static listener.
        var handlers = (Dictionary<TPCActionTypes, TPCActionHandlerAbstract>)typeof(UserController)
            .GetField("_actionHandlers", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Scene.Player.GetComponent<UserController>());
        Assert.IsType<TPCActionHandlerMove>(handlers[TPCActionTypes.move]);
        Assert.IsType<TPCActionHandlerButtonDown>(handlers[TPCActionTypes.inputJump]);
        Assert.IsType<TPCActionHandlerInteractions>(handlers[TPCActionTypes.getAvalibleInteractions]);
        Assert.True(Scene.JumpButton.enabled);
        Assert.NotNull(Scene.Enemy.GetComponent<TPC_Controller.AI.AIController>());
        Assert.NotNull(Scene.Enemy.GetComponent<AICharacterAdapter>());
    }
}
