// Cells around the trigger cell that an effect reaches; 影响阵营 then keeps one side or both.
public enum 效应范围
{
    自身,
    十字,
    上下两格,
    四周8格,
    横排,
    竖列,
    全场
}
