using System;
using Selrifen.NetWorker;

/// <summary>
/// t_cardDateRate row with its columns resolved: Long_card/Card are scales in percent, Long_card_1/Card_1 are "x,y" offsets
/// </summary>
public class T_cardDateRateResolve : T_cardDateRateBean
{
    public new float Long_card;
    public float Long_card_X;
    public float Long_card_Y;
    public new float Card;
    public float Card_X;
    public float Card_Y;

    public override bool ReadBuff(ByteBuffer buf)
    {
        base.ReadBuff(buf);
        Long_card = base.Long_card / 100f;
        Card = base.Card / 100f;
        float[] xy = ToXY(Long_card_1);
        Long_card_X = xy[0];
        Long_card_Y = xy[1];
        xy = ToXY(Card_1);
        Card_X = xy[0];
        Card_Y = xy[1];
        return true;
    }

    private static float[] ToXY(string text)
    {
        string[] parts = text.Trim('[', ']').Split(',');
        return parts.Length < 2 ? new float[2] : new float[] { float.Parse(parts[0]), float.Parse(parts[1]) };
    }
}
