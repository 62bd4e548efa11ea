namespace SolraZo.Shared.Models;

/// <summary>
/// 性别
/// </summary>
public enum SexType
{
    Male,
    Female
}
