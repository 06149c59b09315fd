using System;
using System.Collections.Generic;

using UnityEngine;

namespace DZ_RPG_Engine
{
    /// <summary>
    /// Attitude dictionaries are keyed by int ids, one for individual characters and one for
    /// factions.
    /// </summary>
    public class Memory
    {
        private Dictionary<int, Attitude> _attitudesToCharacters = new Dictionary<int, Attitude>();
        private Dictionary<int, Attitude> _attitudesToFractions = new Dictionary<int, Attitude>();

        private List<InfoAboutObject> _myKnowelegeBase = new List<InfoAboutObject>();
        private List<InfoAboutObjectInfo> _otherKnowelegeBase = new List<InfoAboutObjectInfo>();

        public Memory()
        {

        }
    }

    public class InfoAboutObject
    {
        // Appearance is mask for personical appearance
        private int _appearance;
        private DateTime _data = DateTime.Now;
        // Data where this info was aquired ... savingTime this saving of INFO in MEMORY (not objekt exist or not exist)
        private float _savingTime = 60 * 60 * 24;
        private float _confidenseLevel = 1.0f;

        public InfoAboutObject()
        {
        }
    }

    public class InfoAboutObjectInfo : InfoAboutObject
    {
        // for example InfoAboutName : IInfoAboutObject -> aquire about name of value, two persons name (may be another's names)
        // only users or same fraction persons people may has a names
        private InfoAboutObject _info;
        
        public InfoAboutObjectInfo()
        {
        }
    }

    public class InfoAboutObjectName : InfoAboutObject
    {
        private string _name = "unnamed";

        public InfoAboutObjectName()
        {
        }
    }
}
