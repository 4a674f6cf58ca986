/*
 * Unity asset in the Config namespace listing careers, each with ids, a name and the skill ids it
 * can learn.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Config
{
    public class CareerTpl : ScriptableObject
    {
        public List<CareerList> Tpls;
    }
    [System.Serializable]
    public class CareerList
    {
        public int id;
        public int career_id;
        public string career_name;
        public List<int> canStudySkills;  //职业收录技能
    }
}
