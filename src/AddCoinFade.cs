using UnityEngine;

/// <summary>
/// One pooled "+coins" pop-up: the number pop-up of AddBulletFade, in white with a plus sign.
/// </summary>
public class AddCoinFade : AddBulletFade
{
    public void StartFade(int num)
    {
        StartFade(num, TextType.Normal);
        m_text.text = "+" + num;
    }
}
