/*
 * Creation methods with power-of-two values: AddOne 1, AddTwo 2, AddMany 4, Undefined 8.
 */
namespace AlvoNo.FloorPanelLayout.Split.SupportSplit.Enums
{
    public enum CreationMethod
    {
        AddOne = 1,
        AddTwo = 2,
        AddMany = 4,
        Undefined = 8
    }
}
