/*
 * Unity component holding a player's class, name, hit points and freeze flag; it contains no logic
 * of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
    public Class classe;
    public string playerName;
    public int HP;
    public int currentHP;
    public bool freeze;
    public enum Class {Necromancer, Ladino, Mago, Guerreiro}
}
