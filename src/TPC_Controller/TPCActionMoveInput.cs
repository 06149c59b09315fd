/*
 * Move action that lets a handler drive a character's forward, turn and strafe axes. Each property
 * reads and writes the character's MoveInterface, which clamps values to -1..1 and sends them to
 * the Animator; the vertical axis is not exposed here.
 */
using UnityEngine;


namespace TPC_Controller
{
    /// <summary>
    /// Actions of Move type.
    /// </summary>
    public class TPCActionMoveInput : TPCAbstractAction
    {
        
        private DataTPC _character;
        public TPCActionMoveInput(DataTPC character)
        {
            _actionType = TPCActionTypes.move;
            _character = character;
        }

        public float ForwardAxis
        {
            set{ _character.MoveAxis.ForwardAxis = value;}
            get{ return _character.MoveAxis.ForwardAxis; }
        }

        public float TurnAxis
        {
            set{ _character.MoveAxis.TurnAxis = value;}
            get{ return _character.MoveAxis.TurnAxis; }
        }

        public float StrafeAxis
        {
			set{ _character.MoveAxis.StrafeAxis = value;}
            get{ return _character.MoveAxis.StrafeAxis; }
        }
    
    }
}
