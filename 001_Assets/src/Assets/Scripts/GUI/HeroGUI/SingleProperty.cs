// 装备加的一项属性: 名字和数值
public class SingleProperty
{
    public string singlePropertyName;
    /// <summary>
    /// Nothing in the class limits this value's sign or range.
    /// </summary>
    public int singleEquipProperty;
}
