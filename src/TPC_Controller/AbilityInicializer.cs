using UnityEngine;

namespace TPC_Controller
{
    /// <summary>
    /// Creates the character's data and its ability tree, each ability under the one its Codition
    /// depends on. TPCController starts the root it returns.
    /// </summary>
    public class AbilityInicializer : MonoBehaviour
    {
        public TPCAbstractAbility Init(Transform character)
        {
            DataTPC data = new DataTPC(character);
            TPCAbstractAbility root = new TPCAbstractAbility(data);

            TPCAbstractAbility alive = new TPCAbilityAlive(data);
            root.AddSubAbility(alive);

            TPCAbstractAbility freeMoving = new TPCAbilityFreeMoving(data);
            alive.AddSubAbility(freeMoving);
            freeMoving.AddSubAbility(new TPCAbilityDetectOnGround(data));
            freeMoving.AddSubAbility(new TPCAbilityDetectInteraction(data));
            TPCAbstractAbility falling = new TPCAbilityGlobalGravityFalling(data);
            freeMoving.AddSubAbility(falling);
            falling.AddSubAbility(new TPCAbilityHumanCornerClimbingDetectFromFalling(data));
            // Everything that moves the character along the ground runs only while it is on the ground.
            TPCAbstractAbility jumping = new TPCAbilityJumping(data);
            freeMoving.AddSubAbility(jumping);
            jumping.AddSubAbility(new TPCAbilityOnGroundMove(data));
            jumping.AddSubAbility(new TPCAbilityAnimatorMoveParametersController(data));
            jumping.AddSubAbility(new TPCAbilityAutoMoving(data));
            jumping.AddSubAbility(new TPCAbilityHumanCornerClimbingDetectFromWalking(data));

            TPCAbstractAbility conectedToBody = new TPCAbilityConectedToBody(data);
            alive.AddSubAbility(conectedToBody);
            conectedToBody.AddSubAbility(new TPCAbilityClimbingOnCornerFromHang(data));
            conectedToBody.AddSubAbility(new TPCAbilityClimbingOnCornerFromWalk(data));

            alive.AddSubAbility(new TPCAbilityMeleeAttack(data));
            return root;
        }
    }
}
