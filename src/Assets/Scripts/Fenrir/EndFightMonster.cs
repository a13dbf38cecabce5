/*
 * Data holder for one end-fight entry: object, name, removal flag, teleporter destination,
 * animation events.
 */
using UnityEngine;

public class EndFightMonster {
    public GameObject gameObject;
    public string name;
    public bool destroyThisSoon;
    public TeleporterFenrir destination;
    public SimpleAnimationEvents simpleAnimationEvents;
}
