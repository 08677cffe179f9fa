/*
 * Tower record; IsAlive requires an entity, its GameObject, a Health component and health above
 * zero.
 */
using UnityEngine;

public class ArenaTower {
    public string Id;
    public int CrownOfPlayer;
    public FixedVector3 Position;
    public Entity Entity;

    public bool IsAlive {
        get { return Entity != null && Entity.GameObject != null && Entity.Health != null && Entity.Health.CurrentHealth > FixedFloat.Zero; }
    }
}
