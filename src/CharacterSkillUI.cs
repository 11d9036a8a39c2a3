/*
 * Per-frame display for one skill slot. Start finds the character through the CharacterUIComponent
 * three levels up and caches the count label and the icon. Update then runs the branch whose code
 * matches SkillName and copies that skill's remaining count from the character's Control into the
 * label. The icon is greyed when the skill cannot be used: its count is at or below zero or, for
 * some skills, Mp or FireMp from CharacterStatistic is not above the cost held on Control. Fire
 * skills also fill a FireMp bar that shows progress toward their cost.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterSkillUI : MonoBehaviour
{
    /// <summary>
    /// Compared case-insensitively with the fixed codes in Update; a name matching none of them
    /// leaves the label and icon untouched every frame.
    /// </summary>
    public string SkillName;
    /// <summary>
    /// Overwritten in Start, so any value set in the Inspector is replaced.
    /// </summary>
    public GameObject Character;

    public Text Num;
    public Image SkillImage;
    // Start is called before the first frame update
    void Start()
    {
        // Depends on the hierarchy: the third ancestor must hold a CharacterUIComponent whose
        // Character is already assigned.
        Character = transform.parent.parent.parent.GetComponent<CharacterUIComponent>().Character;
        // The slot needs children named num/Text and Image; Update uses these cached references
        // every frame.
        Num = transform.Find("num").Find("Text").GetComponent<Text>();
        SkillImage = transform.Find("Image").GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        // Each block is independent, and the codes differ, so at most one block matches per frame;
        // passing true to string.Compare makes "tk" match as well.
        if(string.Compare(SkillName, "TK", true) == 0)
        {
            Num.text = Character.GetComponent<Control>().TKNum.ToString();
            if(Character.GetComponent<Control>().TKNum <= 0)
            {
                // A value of 0.4 on each colour channel darkens the icon while keeping it opaque;
                // white restores the sprite's own colours.
                SkillImage.color = new Color(0.4f, 0.4f, 0.4f, 1);
            }
            else
            {
                SkillImage.color = new Color(1, 1, 1, 1);
            }
        }

        if(string.Compare(SkillName, "TU", true) == 0)
        {
            Num.text = Character.GetComponent<Control>().TUNum.ToString();
            if(Character.GetComponent<Control>().TUNum <= 0)
            {
                SkillImage.color = new Color(0.4f, 0.4f, 0.4f, 1);
            }
            else
            {
                SkillImage.color = new Color(1, 1, 1, 1);
            }
        }

        if(string.Compare(SkillName, "K1", true) == 0)
        {
            Num.text = Character.GetComponent<Control>().K1Num.ToString();
            if(Character.GetComponent<Control>().K1Num <= 0)
            {
                SkillImage.color = new Color(0.4f, 0.4f, 0.4f, 1);
            }
            else
            {
                SkillImage.color = new Color(1, 1, 1, 1);
            }
        }

        if(string.Compare(SkillName, "KJ1", true) == 0)
        {
            Num.text = Character.GetComponent<Control>().KJ1Num.ToString();
            if(Character.GetComponent<Control>().KJ1Num <= 0)
            {
                SkillImage.color = new Color(0.4f, 0.4f, 0.4f, 1);
            }
            else
            {
                SkillImage.color = new Color(1, 1, 1, 1);
            }
        }

        if(string.Compare(SkillName, "KJ2", true) == 0)
        {
            Num.text = Character.GetComponent<Control>().KJ2Num.ToString();
            if(Character.GetComponent<Control>().KJ2Num <= 0)
            {
                SkillImage.color = new Color(0.4f, 0.4f, 0.4f, 1);
            }
            else
            {
                SkillImage.color = new Color(1, 1, 1, 1);
            }
        }

        if(string.Compare(SkillName, "L1", true) == 0)
        {
            Num.text = Character.GetComponent<Control>().L1Num.ToString();
            // Mana skills need strictly more Mp than their cost: with Mp 20 and L1Mp 20 the icon
            // still greys, while Mp 21 lights it.
            if(Character.GetComponent<Control>().L1Num <= 0 || Character.GetComponent<CharacterStatistic>().Mp <= Character.GetComponent<Control>().L1Mp)
            {
                SkillImage.color = new Color(0.4f, 0.4f, 0.4f, 1);
            }
            else
            {
                SkillImage.color = new Color(1, 1, 1, 1);
            }
        }

        if(string.Compare(SkillName, "L2", true) == 0)
        {
            Num.text = Character.GetComponent<Control>().L2Num.ToString();
            if(Character.GetComponent<Control>().L2Num <= 0 || Character.GetComponent<CharacterStatistic>().Mp <= Character.GetComponent<Control>().L2Mp)
            {
                SkillImage.color = new Color(0.4f, 0.4f, 0.4f, 1);
            }
            else
            {
                SkillImage.color = new Color(1, 1, 1, 1);
            }
        }

        if(string.Compare(SkillName, "L3", true) == 0)
        {
            Num.text = Character.GetComponent<Control>().L3Num.ToString();
            if(Character.GetComponent<Control>().L3Num <= 0 || Character.GetComponent<CharacterStatistic>().Mp <= Character.GetComponent<Control>().L3Mp)
            {
                SkillImage.color = new Color(0.4f, 0.4f, 0.4f, 1);
            }
            else
            {
                SkillImage.color = new Color(1, 1, 1, 1);
            }
        }

        if(string.Compare(SkillName, "TL", true) == 0)
        {
            Num.text = Character.GetComponent<Control>().TLNum.ToString();
            // TL checks Mp the same way as L1 to L3 but has no FireMp bar.
            if(Character.GetComponent<Control>().TLNum <= 0 || Character.GetComponent<CharacterStatistic>().Mp <= Character.GetComponent<Control>().TLMp)
            {
                SkillImage.color = new Color(0.4f, 0.4f, 0.4f, 1);
            }
            else
            {
                SkillImage.color = new Color(1, 1, 1, 1);
            }
        }

        // U1 to U3, like TK, TU, K1, KJ1 and KJ2, depend only on the remaining count.
        if(string.Compare(SkillName, "U1", true) == 0)
        {
            Num.text = Character.GetComponent<Control>().U1Num.ToString();
            if(Character.GetComponent<Control>().U1Num <= 0)
            {
                SkillImage.color = new Color(0.4f, 0.4f, 0.4f, 1);
            }
            else
            {
                SkillImage.color = new Color(1, 1, 1, 1);
            }
        }

        if(string.Compare(SkillName, "U2", true) == 0)
        {
            Num.text = Character.GetComponent<Control>().U2Num.ToString();
            if(Character.GetComponent<Control>().U2Num <= 0)
            {
                SkillImage.color = new Color(0.4f, 0.4f, 0.4f, 1);
            }
            else
            {
                SkillImage.color = new Color(1, 1, 1, 1);
            }
        }

        if(string.Compare(SkillName, "U3", true) == 0)
        {
            Num.text = Character.GetComponent<Control>().U3Num.ToString();
            if(Character.GetComponent<Control>().U3Num <= 0)
            {
                SkillImage.color = new Color(0.4f, 0.4f, 0.4f, 1);
            }
            else
            {
                SkillImage.color = new Color(1, 1, 1, 1);
            }
        }

        if(string.Compare(SkillName, "I1", true) == 0)
        {
            Num.text = Character.GetComponent<Control>().I1Num.ToString();
            // Any one of three conditions greys the icon: no uses left, Mp not above I1Mp, or
            // FireMp not above I1FireMp.
            if(Character.GetComponent<Control>().I1Num <= 0 || Character.GetComponent<CharacterStatistic>().Mp <= Character.GetComponent<Control>().I1Mp || Character.GetComponent<CharacterStatistic>().FireMp <= Character.GetComponent<Control>().I1FireMp)
            {
                SkillImage.color = new Color(0.4f, 0.4f, 0.4f, 1);
            }
            else
            {
                SkillImage.color = new Color(1, 1, 1, 1);
            }

            // The greying test above uses <= and this test uses <. When FireMp equals the cost,
            // the bar therefore shows full while the icon stays grey.
            if(Character.GetComponent<CharacterStatistic>().FireMp < Character.GetComponent<Control>().I1FireMp)
            {
                // The FireMp child is looked up by name every frame, so every fire-skill slot must
                // have one. Its fill is FireMp divided by the skill's FireMp cost.
                transform.Find("FireMp").GetComponent<Image>().fillAmount = (Character.GetComponent<CharacterStatistic>().FireMp / Character.GetComponent<Control>().I1FireMp);
            }
            else
            {
                transform.Find("FireMp").GetComponent<Image>().fillAmount = 1;
            }
        }

        // Same rules as I1, using I2's count and costs.
        if(string.Compare(SkillName, "I2", true) == 0)
        {
            Num.text = Character.GetComponent<Control>().I2Num.ToString();
            if(Character.GetComponent<Control>().I2Num <= 0 || Character.GetComponent<CharacterStatistic>().Mp <= Character.GetComponent<Control>().I2Mp || Character.GetComponent<CharacterStatistic>().FireMp <= Character.GetComponent<Control>().I2FireMp)
            {
                SkillImage.color = new Color(0.4f, 0.4f, 0.4f, 1);
            }
            else
            {
                SkillImage.color = new Color(1, 1, 1, 1);
            }

            if(Character.GetComponent<CharacterStatistic>().FireMp < Character.GetComponent<Control>().I2FireMp)
            {
                transform.Find("FireMp").GetComponent<Image>().fillAmount = (Character.GetComponent<CharacterStatistic>().FireMp / Character.GetComponent<Control>().I2FireMp);
            }
            else
            {
                transform.Find("FireMp").GetComponent<Image>().fillAmount = 1;
            }
        }

        if(string.Compare(SkillName, "I3", true) == 0)
        {
            Num.text = Character.GetComponent<Control>().I3Num.ToString();
            if(Character.GetComponent<Control>().I3Num <= 0 || Character.GetComponent<CharacterStatistic>().Mp <= Character.GetComponent<Control>().I3Mp || Character.GetComponent<CharacterStatistic>().FireMp <= Character.GetComponent<Control>().I3FireMp)
            {
                SkillImage.color = new Color(0.4f, 0.4f, 0.4f, 1);
            }
            else
            {
                SkillImage.color = new Color(1, 1, 1, 1);
            }

            if(Character.GetComponent<CharacterStatistic>().FireMp < Character.GetComponent<Control>().I3FireMp)
            {
                transform.Find("FireMp").GetComponent<Image>().fillAmount = (Character.GetComponent<CharacterStatistic>().FireMp / Character.GetComponent<Control>().I3FireMp);
            }
            else
            {
                transform.Find("FireMp").GetComponent<Image>().fillAmount = 1;
            }
        }

        // TI follows the fire-skill pattern, reading TINum, TIMp and TIFireMp.
        if(string.Compare(SkillName, "TI", true) == 0)
        {
            Num.text = Character.GetComponent<Control>().TINum.ToString();
            if(Character.GetComponent<Control>().TINum <= 0 || Character.GetComponent<CharacterStatistic>().Mp <= Character.GetComponent<Control>().TIMp || Character.GetComponent<CharacterStatistic>().FireMp <= Character.GetComponent<Control>().TIFireMp)
            {
                SkillImage.color = new Color(0.4f, 0.4f, 0.4f, 1);
            }
            else
            {
                SkillImage.color = new Color(1, 1, 1, 1);
            }

            if(Character.GetComponent<CharacterStatistic>().FireMp < Character.GetComponent<Control>().TIFireMp)
            {
                transform.Find("FireMp").GetComponent<Image>().fillAmount = (Character.GetComponent<CharacterStatistic>().FireMp / Character.GetComponent<Control>().TIFireMp);
            }
            else
            {
                transform.Find("FireMp").GetComponent<Image>().fillAmount = 1;
            }
        }
    }
}
