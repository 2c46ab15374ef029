/*
 * Difficulty increments applied from a given turn on. Every field starts at -1, and IsValid
 * requires all of them to be zero or more.
 */
using System;
using UnityEngine;

[Serializable]
public class DataStageBalance
{
    public int turn = -1;
    public float monster_hp_inc = -1f;
    public float monster_damage_inc = -1f;
    public float monster_score_inc = -1f;
    public float poison_turn_inc = -1f;


    public DataStageBalance()
    {
    }

    public bool IsValid()
    {
        return (0 <= this.turn) &&
                (0f <= this.monster_hp_inc) &&
                (0f <= this.monster_damage_inc) &&
                (0f <= this.monster_score_inc) &&
                (0 <= this.poison_turn_inc)
        ;
    }
}
