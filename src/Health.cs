/// <summary>
/// A stat ability: a clamped value that is filled to maxValue on start.
/// </summary>
public class Health : StatAbility
{
}
