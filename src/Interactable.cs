/*
 * Abstract snappable base that tags an object with an ActorType.
 */
using UnityEngine;

public abstract class Interactable : Snappable
{
    public ActorType ActorType;
}
