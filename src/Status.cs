/// <summary>
/// Health that ApplyDamage lowers by the damage given; the direction is ignored and Health can go
/// below zero.
/// </summary>
[System.Serializable]
public class Status : UnityEngine.MonoBehaviour {
    public int Health = 100;

    public virtual void ApplyDamage(int damage, UnityEngine.Vector3 direction) {
        Health -= damage;
    }
}
