// Stand-in for the Standard Assets' CharacterMotor: each Update walks along inputMoveDirection.
public class CharacterMotor : UnityEngine.MonoBehaviour {
    public UnityEngine.Vector3 inputMoveDirection;

    const float WalkSpeed = 10F;

    public virtual void Update() {
        this.transform.position = this.transform.position + inputMoveDirection * (WalkSpeed * UnityEngine.Time.deltaTime);
    }
}
