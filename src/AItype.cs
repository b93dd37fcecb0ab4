/// <summary>
/// The two modes an Enemys is set to through its AItypes field.
/// </summary>
public enum AItype {
    Recond,
    Attacker
}
