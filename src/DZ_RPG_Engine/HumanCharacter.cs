using System;

using UnityEngine;

namespace DZ_RPG_Engine
{
    /// <summary>
    /// Holds the role-play stats for one human. Endurance and satiety setters cascade into satiety
    /// and health.
    /// </summary>
    public class HumanCharacter : RPGGameObject
    {
        private int _appearance = 0; // some unique number for currenr character wearing things (equipment + clouths +...)
        private int _fractionMask = 0;
        // ClosedOnHuman effect $_maxSterngth$
        private CarredByHumanObjects _closedOnHuman;
        // max 10, now 10
        private float _currentHealth = 10;
        private float _maxHealth = 10;
        // max inf, now 10
        private float _currentSatiety = 10;
        private float _maxSatiety = float.PositiveInfinity;
        // max like default 10, but now not change for satiety
        private float _currentStrength = 10;
        private float _maxSterngth = 10;
        // max 10, now 10 - decrease when tired, recovery when not tired
        private float _currentEndurence = 10;
        private float _maxEndurence = 10;
        // in percent efective using weapon on skill
        private float _abilityOneHandSword = 0.1f;
        private float _abilityTwoHandSword = 0.1f;
        private float _abilityBlockAttack = 0.1f;
        private float _abilityArcher = 0.1f;
        private float _abilityCrossbow = 0.1f;


        private string _name = "unnamed";
        private Memory _memory = new Memory();

        /// <summary>
        /// The health argument sets both the maximum and the current value, so a character always
        /// starts at full health.
        /// </summary>
        public HumanCharacter(float health = 10)
        {
            _maxHealth = health;
            _currentHealth = _maxHealth;
            _closedOnHuman = new CarredByHumanObjects(this);
        }

        public float CurrentHealth
        {
            get { return _currentHealth; }
            set { _currentHealth = value; }
        }

        public float CurrentSatiety
        {
            get { return _currentSatiety; }
            set { _currentSatiety = value;
                // A negative satiety is taken from health before clamping, for example setting -2
                // costs 2 health and leaves satiety at 0.
                if (_currentSatiety < 0)
                    CurrentHealth += _currentSatiety;
                _currentSatiety = Mathf.Clamp(_currentSatiety, 0, _maxSatiety);
            }
        }

        public float CurrentEndurence
        {
            get { return _currentEndurence; }
            set
            {
                // Only recovery costs food: gaining endurance below the maximum costs gain/100
                // satiety. Spending endurance is free.
                if (_currentEndurence < _maxEndurence && _currentEndurence < value)
                    CurrentSatiety -= (value - _currentEndurence) / 100;
                // Endurance may go down to -5, so heavy use leaves a debt to regenerate. Melee
                // attacks stay disabled until it is above 0 again.
                _currentEndurence = Mathf.Clamp(value, -5, _maxEndurence);
            }
        }

        public int FractionMask
        {
            get
            {
                return _fractionMask;
            }
            set
            {
                _fractionMask = value;
            }
        }

        public CarredByHumanObjects ClosedOnHuman
        {
            get { return _closedOnHuman; }
        }

        public override void Update(float deltaTime)
        {
            // Regenerates 0.2 endurance per unit of delta. At the adapter's 1-second tick, 0 to 10
            // takes 50 seconds.
            CurrentEndurence += deltaTime / 5;
        }

        public override float SetDamage(RPGGameObject source, float damage)
        {
            CurrentHealth -= damage;
            return damage;
        }

        // Next methods may be in IMental or HumanCharacterAdapter, but decided not(may be in future...)
        // decreas satiety, increase health when correct satiety
        private void GenerateHealth(float deltaTime)
        {
            if (CurrentSatiety > 1 && CurrentHealth < _maxHealth)
            {
                CurrentHealth += deltaTime * 0.05f;
                CurrentSatiety -= deltaTime * 0.05f;
            }
        }
    }
}
