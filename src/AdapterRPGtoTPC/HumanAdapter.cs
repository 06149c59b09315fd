/*
 * Bridges a TPC character to a HumanCharacter in the RPG engine. Start creates that character with
 * the serialized fraction, registers it under this transform and hooks into TPCController. It then
 * installs either the user pair or the AI controller/adapter pair; OnDestroy undoes the
 * registration and subscriptions. Damage events lower health and can start the ragdoll death
 * action, and hold and attack interactions update carried objects and endurance. Once per second,
 * UpdateRPG advances the RPG state and refreshes the ability flags shared with the ability manager
 * action.
 */
using UnityEngine;

using TPC_Controller;
using TPC_Controller.AI;
using TPC_Controller.PelveDor;

using DZ_RPG_Engine;

namespace AdapterRPGtoTPC
{
    public class HumanAdapter : MonoBehaviour, ITPCActionsHandler
    {
        private HumanCharacter _humanRPGObject;

        [SerializeField]
        private bool _controlledByUser = false;
        [SerializeField]
        private int _fraction = 1;

        private InteractiveObject _humanIntrObj = null;
        /// <summary>
        /// Changing the value rebuilds the controller pair through InitControllers; assigning the
        /// current value does nothing.
        /// </summary>
        public bool ControlledByUser
        {
            get { return _controlledByUser; }
            set
            {
                if(value != this._controlledByUser)
                {
                    _controlledByUser = value;
                    InitControllers();
                }
            }
        }

        /// <summary>
        /// Both come from AddTPCAction and stay null until a matching action arrives;
        /// RecalcAbilitys and the death trigger skip their work while they are null.
        /// </summary>
        private AbilitysActivatorsData _abilityActivData = null;
        private TPCAbstractAction _ragdollToDeadAction = null;

        // Use this for initialization
        void Start()
        {
            _humanRPGObject = new HumanCharacter();
            _humanRPGObject.FractionMask = _fraction;
            GetComponent<TPCController>().AddHandler(this);
            RPGGOTransformsManager.Add(this.transform, _humanRPGObject);
            InitControllers();

            // UpdateRPG runs at once and then every second, always passing 1 as the elapsed time.
            InvokeRepeating("UpdateRPG", 0.0f, 1.0f);
        }

        public void AddTPCEvent(TPCEvent tpcEvent)
        {
            switch(tpcEvent.EventType)
            {
                case TPCEventTypes.damaging:
                    // Health has no floor here: for example, 10 health taking 12 damage gives -2,
                    // which clears IsAlive and starts the ragdoll action.
                    _humanRPGObject.CurrentHealth -= ((tpcEvent.Value as DamageParameters).Value);
                    RecalcAbilitys();
                    if (_humanRPGObject.CurrentHealth <= 0 && _ragdollToDeadAction != null)
                        _ragdollToDeadAction.StartAction(null);
                    break;
            }
        }

        public void AddTPCAction(TPCAbstractAction action)
        {
            if (action.ActionType == TPCActionTypes.ragdollToDead)
                _ragdollToDeadAction = action;
            if (action.ActionType == TPCActionTypes.abilityManager)
                _abilityActivData = ((TPCActionAbilityManager)action).AbilityActivData;
        }

        /// <summary>
        /// IsAlive follows health above zero, and CanMeleeAttack follows endurance above zero.
        /// </summary>
        private void RecalcAbilitys()
        {
            if (_abilityActivData == null)
                return;
            _abilityActivData.IsAlive = _humanRPGObject.CurrentHealth > 0;
            _abilityActivData.CanMeleeAttack = _humanRPGObject.CurrentEndurence > 0;
        }

        public void RemoveTPCAction(TPCAbstractAction action)
        {
            if (action == _ragdollToDeadAction)
                _ragdollToDeadAction = null;
        }

        private void UpdateRPG()
        {
            // The interactive object is fetched on the first tick that finds one; the field then
            // stays set, so the handlers are attached only once.
            if(_humanIntrObj == null)
            {
                _humanIntrObj = GetComponent<IVisibleItem>().GetInteractiveObject();
                
                if(_humanIntrObj != null)
                {
                    _humanIntrObj.OnAddActiveInteraction += OnAddInteraction;
                    _humanIntrObj.OnRemoveActiveInteraction += OnRemoveInteraction;
                }
            }
            // HumanCharacter.Update adds deltaTime/5 to endurance, so each one-second tick
            // restores 0.2.
            _humanRPGObject.Update(1);
            RecalcAbilitys();
        }

        private void OnAddInteraction(Interaction interaction)
        {
            // The taking type is cast straight to CarringType, so the two enums map by their
            // underlying integer values.
            if(interaction is HoldInteraction)
                _humanRPGObject.ClosedOnHuman.TryCarryObject((CarringType)(interaction as HoldInteraction).TakingType, RPGGOTransformsManager.GetRPGGO((interaction.SubmessiveObject.ObjTransform)));

            if(interaction is AttackInteraction)
            {
                // Each attack costs the weapon's AttackPower in endurance; the HumanCharacter
                // setter clamps the result to no lower than -5.
                _humanRPGObject.CurrentEndurence -= ((interaction.SubmessiveObject as MeleeWeapon).AttackPower);
                RecalcAbilitys();

            }
        }

        private void OnRemoveInteraction(Interaction interaction)
        {
            if (interaction is HoldInteraction)
                _humanRPGObject.ClosedOnHuman.Breake(RPGGOTransformsManager.GetRPGGO((interaction.SubmessiveObject.ObjTransform)));
        }

        /// <summary>
        /// Removes any controller and adapter of both kinds, then adds either the user pair or the
        /// AI pair.
        /// </summary>
        private void InitControllers()
        {
            if (GetComponent<AICharacterAdapter>() != null)
                Destroy(GetComponent<AICharacterAdapter>());
            if (GetComponent<UserCharacterAdapter>() != null)
                Destroy(GetComponent<UserCharacterAdapter>());
            if (GetComponent<UserController>() != null)
                Destroy(GetComponent<UserController>());
            if (GetComponent<AIController>() != null)
                Destroy(GetComponent<AIController>());

            if (ControlledByUser)
            {
                this.gameObject.AddComponent<UserController>();
                this.gameObject.AddComponent<UserCharacterAdapter>();
            }
            else
            {
                this.gameObject.AddComponent<AIController>();
                this.gameObject.AddComponent<AICharacterAdapter>();
            }
        }

        /// <summary>
        /// Mirrors Start: unregisters the RPG object and the handler, and detaches the interaction
        /// callbacks if they were attached.
        /// </summary>
        private void OnDestroy()
        {
            RPGGOTransformsManager.Remove(this.transform);
            GetComponent<TPCController>().RemoveHandler(this);

            if (_humanIntrObj != null)
            {
                _humanIntrObj.OnAddActiveInteraction -= OnAddInteraction;
                _humanIntrObj.OnRemoveActiveInteraction -= OnRemoveInteraction;
            }
        }
    }
}
