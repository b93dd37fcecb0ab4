/// <summary>
/// Drives a chasing melee enemy. Each frame, Update asks AIState for a destination and turns toward
/// it on the horizontal plane. It pushes the CharacterMotor forward until the enemy is within
/// AttackDistance, then chooses a run, attack or idle animation from how far the enemy moved since
/// the previous frame. Start aims at the first object tagged TargetTag, or at a random nearby point
/// if none is found. MeleeDamage strikes colliders in a forward cone, at most once per AttackTime
/// seconds.
/// </summary>
[System.Serializable]
public class Enemys : UnityEngine.MonoBehaviour {
    public UnityEngine.Transform Target;

    public string TargetTag = "Player";

    public UnityEngine.Vector3 PositionTarget;

    public UnityEngine.GameObject Model;

    public int Speed = 5;

    /// <summary>
    /// Half-width of the square that random destinations are drawn from on X and Z; the integer
    /// Random.Range excludes its maximum, so with 300 each offset runs from -300 to 299.
    /// </summary>
    public int reconLangth = 300;

    public AItype AItypes;

    /// <summary>
    /// Frames left before Recond mode picks a new destination; it starts at 0, so the first Recond
    /// frame re-rolls at once.
    /// </summary>
    private int aiTime;

    private float lastAttackTime;

    private UnityEngine.Vector3 lastPos;

    public float distance;

    public bool IsMoving;

    public float AttackDistance = 20F;

    public float AttackTime = 1F;

    public int AttackDamage = 2;

    public virtual void Start() {
        lastAttackTime = UnityEngine.Time.time;
        PositionTarget = this.transform.position + new UnityEngine.Vector3(UnityEngine.Random.Range(-reconLangth, reconLangth), 0, UnityEngine.Random.Range(-reconLangth, reconLangth));
        if (UnityEngine.GameObject.FindGameObjectWithTag(TargetTag)) Target = UnityEngine.GameObject.FindGameObjectWithTag(TargetTag).gameObject.transform;
        if (Target) PositionTarget = Target.transform.position;
    }

    public virtual void RandomDir() {
        PositionTarget = this.transform.position + new UnityEngine.Vector3(UnityEngine.Random.Range(-reconLangth, reconLangth), 0, UnityEngine.Random.Range(-reconLangth, reconLangth));
    }

    public virtual void AIState() {
        switch (AItypes) {
            case AItype.Recond:
                aiTime--;
                if (aiTime <= 0) {
                    if (!Target) RandomDir(); else {
                        // Range(0, 10) yields 0 to 9, so the values 6 to 9, four chances in ten,
                        // head for the target and the rest wander.
                        if (UnityEngine.Random.Range(0, 10) > 5) PositionTarget = Target.transform.position; else RandomDir();
                    }
                    // The countdown restarts at 50 to 299 frames, so the time between decisions
                    // depends on frame rate.
                    aiTime = UnityEngine.Random.Range(50, 300);
                }
                break;
            case AItype.Attacker:
                // Once the target is gone, the enemy switches to Recond mode and does not return
                // to Attacker mode by itself.
                if (!Target) AItypes = AItype.Recond; else PositionTarget = Target.transform.position;
                break;
        }
    }

    public virtual void MeleeDamage() {
        var position = this.transform.position;
        var hitColliders = UnityEngine.Physics.OverlapSphere(position, AttackDistance);
        foreach (var hitCollider in hitColliders) {
            if (!hitCollider) continue;
            var direction = (hitCollider.transform.position - this.transform.position).normalized;
            var facing = UnityEngine.Vector3.Dot(direction, this.transform.forward);
            // Both vectors have unit length, so the dot product is the cosine of the angle; only
            // colliders within about 60 degrees of facing are hit.
            if (facing < 0.5f) continue;
            if (hitCollider.transform.gameObject.GetComponent("Status")) (hitCollider.transform.gameObject.GetComponent("Status") as Status).ApplyDamage(AttackDamage, this.transform.forward);
            if (hitCollider.rigidbody) hitCollider.rigidbody.AddForce(this.transform.forward * 500);
        }
    }

    public virtual void Update() {
        IsMoving = false;
        AIState();
        var travelled = UnityEngine.Vector3.Distance(this.transform.position, lastPos);
        // Matching the height keeps LookRotation from tilting the enemy up or down.
        PositionTarget.y = this.transform.position.y;
        var quat = UnityEngine.Quaternion.LookRotation(PositionTarget - this.transform.position);
        this.transform.rotation = UnityEngine.Quaternion.Slerp(this.transform.rotation, quat, UnityEngine.Time.deltaTime * 20);
        distance = UnityEngine.Vector3.Distance(PositionTarget, this.transform.position);
        Model.animation["Run_2"].speed = travelled * 2;
        if (travelled > 0.1f) Model.animation.CrossFade("Run_2");
        if (distance > AttackDistance) {
            (this.GetComponent("CharacterMotor") as CharacterMotor).inputMoveDirection = this.transform.forward;
            IsMoving = true;
        } else (this.GetComponent("CharacterMotor") as CharacterMotor).inputMoveDirection = new UnityEngine.Vector3();
        // A stalled enemy that moved less than 0.1 units this frame also reaches the attack or
        // idle choice, even when it is far from its destination.
        if (distance <= AttackDistance || travelled < 0.1f) {
            if (Target && UnityEngine.Vector3.Distance(Target.transform.position, this.transform.position) <= AttackDistance) {
                Model.animation.CrossFade("Attack_2");
                if (UnityEngine.Time.time >= lastAttackTime + AttackTime) {
                    MeleeDamage();
                    lastAttackTime = UnityEngine.Time.time;
                }
            } else Model.animation.CrossFade("idle_2");
        }
        lastPos = this.transform.position;
        // An enemy that falls below -300 is destroyed.
        if (this.transform.position.y < -300) UnityEngine.Object.Destroy(this.gameObject);
    }
}
