/*
 * Defines the asset that stores monster data grouped by level. Scripts load it by its default name
 * MonsterSelectParam through Resources, so the asset must keep that name inside a Resources
 * folder.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "MonsterSelect", fileName = "MonsterSelectParam")]
public class MonsterSelect : ScriptableObject
{
    [SerializeField] public List<MonsterParameterList> monparaList;//レベルごとのモンスターのリスト
    [System.Serializable]
    public class MonsterParameterList
    {
        public List<MonsterParamater> monsterParamaters;
        public MonsterParameterList(List<MonsterParamater> list)
        {
            monsterParamaters = list;
        }
    }

    [System.Serializable]
    public class MonsterParamater
    {
        public int level;
        public int number;
        public string monsterName;
        public Sprite sprite;
    }
}
