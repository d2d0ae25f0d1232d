/*
 * Applies the makeup choices stored in GameManager to a Bones2D armature character. SetMakeUp
 * reads each index and passes it to a setter. Most setters load an image from streaming assets
 * through ResManager and assign it in the callback, so changes appear only once loading finishes.
 * Tints are made by writing hue, saturation and value to the hsv material. OpenEnding raises
 * EndOpeningAction for listeners.
 */
using UnityEngine;
using Bones2D;
using System;

public class OpenAnimManager : MonoBehaviour {
    Armature girlArm;
    public Slot eyeshadowLeftSlot, eyeshadowRightSlot, blusherSlot;
    public SpriteFrame eyeShadowLeft, eyeShadowRight;
    public SpriteRenderer eyelash,eyelight;
    public SpriteMesh lipUp, lipDown;
    public SpriteRenderer blusher;
    public Texture upTex, downTex;
    public Material hsv, spriteDefault, eyelightDefault, eyelashDefault;
    public Slot eyelightSlot;
    public event Action EndOpeningAction;
    // Use this for initialization
    void Start () {
        // SetEyeShadow, SetLip and SetLipColor use girlArm, so they need Start to have run first.
        girlArm = GetComponent<Armature>();
        
    }

    public void SetMakeUp()
    {
        SetBlusher(GameManager.Instance.blusherIndex);
        SetEyelight(GameManager.Instance.eyeFigureIndex);
        SetEyeLash(GameManager.Instance.eyeLashIndex);
        SetEyeShadow(GameManager.Instance.eyeshadowTexture);
        // Lip priority is style, then figure, then plain colour, with 0 meaning none at each step.
        // Example: style 0 and figure 2 load the figure images numbered 2.
        if (GameManager.Instance.lipStyleIndex != 0)
        {
            // Passing true makes SetLip ignore any lip colour and use the default material.
            SetLip(GameManager.Instance.lipStyleIndex, GameConfigs.GetStreamPath("Level2/smallmouthstyle/smallmouthstyleup_", GameManager.Instance.lipStyleIndex), 
                GameConfigs.GetStreamPath("Level2/smallmouthstyle/smallmouthstyledown_", GameManager.Instance.lipStyleIndex),true);
        }
        else if (GameManager.Instance.lipFigureIndex != 0)
        {
            SetLip(GameManager.Instance.lipFigureIndex, GameConfigs.GetStreamPath("Level2/smallmouthfigure/smallmouthfigureup_", GameManager.Instance.lipFigureIndex),
                GameConfigs.GetStreamPath("Level2/smallmouthfigure/smallmouthfiguredown_", GameManager.Instance.lipFigureIndex));
        }
        else
        {
            SetLipColor(GameManager.Instance.lipColorIndex);
        }
    }

    public void SetBlusher(int index)
    {
        // Index 0 leaves the current blusher as it is.
        if (index!=0)
        {
            string path = GameConfigs.GetStreamPath("Level2/blusher/blusher_", index);

            ResManager.Instance.LoadSpriteFromStreamingAsset(path, (obj) =>
            {
                blusherSlot.displayIndex = 0;
                blusher.sprite = obj;
                // The renderer is switched on only after the sprite has arrived.
                blusher.gameObject.SetActive(true);
            });
        }
    }

    public void SetEyelight(int index)
    {
        if (index!=0)
        {
            // Scale is reset to one before the new sprite loads.
            eyelight.gameObject.transform.localScale=Vector3.one;
            string path = GameConfigs.GetStreamPath("Level2/smalleyelight/smalleyelight_", index);
            ResManager.Instance.LoadSpriteFromStreamingAsset(path, (sp) =>
            {
                eyelight.sprite = sp;
            });
        }
    }

    public void SetEyeLash(int index)
    {
        if (index!=0)
        {
            string path = GameConfigs.GetStreamPath("Level2/smalleyelash/smalleyelash_", index);
            ResManager.Instance.LoadSpriteFromStreamingAsset(path, (sp) =>
            {
                eyelash.sprite = sp;
            });
        }
    }

    public void SetEyeShadow(Texture tex)
    {
        // A null texture leaves the current eyeshadow unchanged.
        if (tex!=null)
        {
            // Both sides get the same texture. The right one is mirrored by its negative x scale,
            // and each gets a fixed position.
            girlArm.ChangeSpriteFrame(eyeShadowLeft, tex, spriteDefault, true);
            eyeShadowLeft.transform.localScale = new Vector3(0.23f, 0.23f, 1);
            eyeShadowRight.transform.localScale = new Vector3(-0.23f, 0.23f, 1);
            eyeShadowRight.transform.localPosition = new Vector3(-0.125f, 0.4f, 0);
            eyeShadowLeft.transform.localPosition = new Vector3(-0.05f, -0.65f, 0);
            girlArm.ChangeSpriteFrame(eyeShadowRight, tex, spriteDefault, true);
        }
    }

    public void SetLip(int index,string lipUpUrl,string lipDownUrl, bool isMouthStyle = false)
    {

        // The upper and lower loads are independent, and each callback picks its own material.
        ResManager.Instance.LoadTexture2DFromStreamingAsset(lipUpUrl, (tex) =>
        {
            // Colour is added only to figure lips that also have a colour. Each callback writes
            // the same HSV values again.
            if (GameManager.Instance.lipColorIndex!=0&&!isMouthStyle)
            {
                SetMouthColor(GameManager.Instance.lipColorIndex);
                girlArm.ChangeSpriteMesh(lipUp, tex, hsv, true);
            }
            else
            {
                girlArm.ChangeSpriteMesh(lipUp, tex, spriteDefault, true);
            }
        });

        ResManager.Instance.LoadTexture2DFromStreamingAsset(lipDownUrl, (tex) =>
        {
            if (GameManager.Instance.lipColorIndex != 0 && !isMouthStyle)
            {
                SetMouthColor(GameManager.Instance.lipColorIndex);
                girlArm.ChangeSpriteMesh(lipDown, tex, hsv, true);
            }
            else
            {
                girlArm.ChangeSpriteMesh(lipDown, tex, spriteDefault, true);
            }
        });
    }

    public void SetLipColor(int index)
    {
        if (index!=0)
        {
            SetMouthColor(index);

            // Tints the preassigned default lip textures instead of loading new ones.
            girlArm.ChangeSpriteMesh(lipUp, upTex, hsv, true);
            girlArm.ChangeSpriteMesh(lipDown, downTex, hsv, true);
        }
    }

    public void OpenEnding()
    {
        if (EndOpeningAction != null)
        {
            EndOpeningAction();
        }
    }

    public void SetMouthColor(int index)
    {
        // Maps indices 1 to 16 to HSV presets; any other value, 0 included, leaves the material
        // unchanged. Example: 3 gives hue 324, saturation 1, value 1.24.
        switch (index)
        {
            case 1:
                SetHSV(359f, 1, 1.4f);
                break;
            case 2:
                SetHSV(346f, 1, 1.4f);
                break;
            case 3:
                SetHSV(324f, 1, 1.24f);
                break;
            case 4:
                SetHSV(305f, 1, 1.24f);
                break;
            case 5:
                SetHSV(255f, 1, 1.3f);
                break;
            case 6:
                SetHSV(233f, 1, 1.27f);
                break;
            case 7:
                SetHSV(186f, 1.56f, 1);
                break;
            case 8:
                SetHSV(104f, 1.72f, 0.98f);
                break;
            case 9:
                SetHSV(82f, 1.24f, 1.1f);
                break;
            case 10:
                SetHSV(63f, 0.9f, 1.2f);
                break;
            case 11:
                SetHSV(48f, 0.9f, 1.21f);
                break;
            case 12:
                SetHSV(12f, 1.27f, 0.95f);
                break;
            case 13:
                SetHSV(312f, 0.8f, 0.95f);
                break;
            case 14:
                SetHSV(80f, 3f, 0.6f);
                break;
            case 15:
                SetHSV(172f, 3f, 0.8f);
                break;
            case 16:
                SetHSV(222f, 3f, 0.8f);
                break;

        }
    }
    public void SetHSV(float value, float value1, float value2)
    {
        // Writes to the one hsv material this component references, so each call overwrites the
        // values from the call before.
        hsv.SetFloat("_Hue", value);
        hsv.SetFloat("_Saturation",value1);
        hsv.SetFloat("_Value",value2);
    }
}
