/// <summary>
/// An ability with no behaviour of its own beyond the base.
/// </summary>
public class ChildAbility : Ability
{
}
