/*
 * Controls the Bones2D character's look. Slots switch between display variants, and textures or
 * sprites loaded by index are swapped into sprite frames, meshes and renderers. MakeUpUI calls
 * these setters after each makeup tool finishes, using indices stored in GameManager. Lip colour
 * comes from one shared HSV material, whose values are set before a lip mesh is given that
 * material.
 */
using UnityEngine;
using Bones2D;
using System.Collections.Generic;

public class GirlRoleManager : MonoBehaviour
{
    Armature girlArm;
    public SpriteRenderer messayHair;
    public SpriteRenderer messayHairB;

    public SpriteRenderer hairBack;
    public List<Sprite> messayhair = new List<Sprite>();

    public Slot hair;
    public Slot hairB;
    public Slot body;
    public Slot face;
    public Slot eyeshadowLeftSlot;
    public Slot eyeshadowRightSlot;
    public Slot blusherSlot;

    public SpriteFrame eyelash;
    public SpriteFrame eyeShadowLeft;
    public SpriteFrame eyeShadowRight;
    public SpriteMesh lipUp;
    public SpriteMesh lipDown;
    public SpriteRenderer blusher;
    public SpriteRenderer eyelight;

    public Texture upTex;
    public Texture downTex;

    public Material hsv;
    public Material spriteDefault;

    public Slot eyelightSlot;

    Animator anim;

    // Use this for initialization
    void Start()
    {
        girlArm = GetComponent<Armature>();
        anim = GetComponent<Animator>();
        // Every slot starts on display 0; ChangeBodyColor and the eyeshadow and blusher setters
        // later switch to display 1.
        body.displayIndex = 0;
        face.displayIndex = 0;
        eyeshadowLeftSlot.displayIndex = 0;
        eyeshadowRightSlot.displayIndex = 0;
        blusherSlot.displayIndex = 0;
        InitHair();
    }


    void InitHair()
    {
        hair.displayIndex = 0;
        hairB.displayIndex = 0;
        // The messy hair renderer starts with the first sprite of the list, so the list needs at
        // least one entry.
        messayHair.sprite = messayhair[0];
    }

    public void ChangeBodyColor()
    {
        body.displayIndex = 1;
        face.displayIndex = 1;
        eyeshadowLeftSlot.displayIndex = 1;
        eyeshadowRightSlot.displayIndex = 1;
    }

    public void SetHairColor(float alpha)
    {
        hair.displayIndex = 0;
        hairB.displayIndex = 0;
        messayHair.color = new Color(1, 1, 1, alpha);
        messayHairB.color = new Color(1, 1, 1, alpha);
        // A cross-fade: messy hair gets the given alpha and the back hair gets the rest. For
        // example, alpha 0.25 gives 0.25 and 0.75.
        hairBack.color = new Color(1, 1, 1, 1 - alpha);
    }

    public void SetBlusher(int index)
    {
        // The blusher slot switches to display 1 only once the sprite arrives, so the base display
        // stays until then.
        string url = GameConfigs.GetStreamPath("Level2/blusher/blusher_", index);
        ResManager.Instance.LoadSpriteFromStreamingAsset(url, (Sprite obj) => {
            blusherSlot.displayIndex = 1;
            blusher.sprite = obj;
        },new Vector2(0.5f,0.5f));
    }

    public void SetEyelight(int index)
    {
        // Index 0 only clears the sprite and leaves the slot active. Any other index shows the
        // slot at display 0, resets the scale and loads the matching small highlight.
        if (index != 0)
        {
            eyelightSlot.gameObject.SetActive(true);
            eyelightSlot.displayIndex = 0;
            eyelight.gameObject.transform.localScale = Vector3.one;
            string url = GameConfigs.GetStreamPath("Level2/smalleyelight/smalleyelight_", index);
            ResManager.Instance.LoadSpriteFromStreamingAsset(url, (Sprite sp) =>
            {
                eyelight.sprite = sp;
            },new Vector2(0.5f,0.5f));
        }
        else
        {
            eyelight.sprite = null;
        }
    }

    public void SetEyeLash(int index)
    {
        // Index 0 does nothing, so a previously applied lash stays.
        if (index != 0)
        {
            eyelash.transform.localScale = Vector3.one;
            string url = GameConfigs.GetStreamPath("Level2/smalleyelash/smalleyelash_", index);
            ResManager.Instance.LoadTexture2DFromStreamingAsset(url, (Texture2D tex) =>
            {
                // The loaded texture replaces the lash sprite frame's texture and uses the default
                // sprite material.
                girlArm.ChangeSpriteFrame(eyelash, tex, spriteDefault, true);
            }, false, true);
        }
    }

    public void SetEyeShadow(Texture tex)
    {
        // A null texture leaves both sides unchanged.
        if (tex != null)
        {
            eyeshadowLeftSlot.displayIndex = 1;
            eyeshadowRightSlot.displayIndex = 1;
            girlArm.ChangeSpriteFrame(eyeShadowLeft, tex, spriteDefault,true);
            eyeShadowLeft.transform.localScale = new Vector3(0.2f, 0.2f, 1);
            // One texture serves both eyes: the right frame is mirrored by its negative x scale
            // and placed at a fixed local position, while the left frame keeps its own position.
            eyeShadowRight.transform.localScale = new Vector3(-0.2f, 0.2f, 1);
            eyeShadowRight.transform.localPosition = new Vector3(-0.151f, 0.405f, 0);
            girlArm.ChangeSpriteFrame(eyeShadowRight, tex, spriteDefault,true);
        }
    }

    public void SetLip(int index, string lipUpUrl, string lipDownUrl, bool isMouthStyle = false)
    {
        // The two halves load independently. Each callback picks the HSV material only when a lip
        // colour is stored and this is not a mouth style, and it reapplies that colour first
        // because the material is shared.
        ResManager.Instance.LoadTexture2DFromStreamingAsset(lipUpUrl, (Texture2D tex) =>
        {
            if (GameManager.Instance.lipColorIndex != 0 && !isMouthStyle)
            {
                SetMouthColor(GameManager.Instance.lipColorIndex);
                girlArm.ChangeSpriteMesh(lipUp, tex, hsv,true);
            }
            else
            {
                girlArm.ChangeSpriteMesh(lipUp, tex, spriteDefault,true);
            }
        },false,true);
        ResManager.Instance.LoadTexture2DFromStreamingAsset(lipDownUrl, (Texture2D tex) =>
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
        },false,true);

    }

    public void SetLipColor(int index)
    {
        // Index 0 leaves the lips as they are; otherwise the upTex and downTex fields are shown
        // through the HSV material.
        if (index != 0)
        {
            SetMouthColor(index);
            girlArm.ChangeSpriteMesh(lipUp, upTex, hsv, true);
            girlArm.ChangeSpriteMesh(lipDown, downTex, hsv, true);
        }
    }

    public void SetMouthColor(int index)
    {
        // Maps indices 1 to 16 to hue, saturation and value settings; any other index leaves the
        // material unchanged.
        switch (index)
        {
            case 1:
                SetHSV(359, 1, 1.4f);
                break;
            case 2:
                SetHSV(346, 1, 1.4f);
                break;
            case 3:
                SetHSV(324, 1, 1.24f);
                break;
            case 4:
                SetHSV(305, 1, 1.24f);
                break;
            case 5:
                SetHSV(255, 1, 1.30f);
                break;
            case 6:
                SetHSV(233, 1, 1.27f);
                break;
            case 7:
                SetHSV(186, 1.56f, 1f);
                break;
            case 8:
                SetHSV(104, 1.72f, 0.98f);
                break;
            case 9:
                SetHSV(82, 1.24f, 1.1f);
                break;
            case 10:
                SetHSV(63, 0.9f, 1.2f);
                break;
            case 11:
                SetHSV(48, 0.9f, 1.21f);
                break;
            case 12:
                SetHSV(12, 1.27f, 0.95f);
                break;
            case 13:
                SetHSV(312, 0.8f, 0.95f);
                break;
            case 14:
                SetHSV(80, 3f, 0.6f);
                break;
            case 15:
                SetHSV(172, 3f, 0.8f);
                break;
            case 16:
                SetHSV(222, 3f, 0.8f);
                break;
            default:
                break;
        }
    }

    public void SetHSV(float value, float value1, float value2)
    {
        // hsv is one material, so every renderer using it, both lip meshes included, shows the
        // latest values.
        hsv.SetFloat("_Hue", value);
        hsv.SetFloat("_Saturation", value1);
        hsv.SetFloat("_Value", value2);
    }

    public void PlayStand()
    {
        // Plays the named Animator state; MakeUpUI calls Happy from its tool-finished handlers.
        anim.Play("lv2_standby");
    }

    public void Happy()
    {
        anim.Play("lv2_Happy");
    }

    public void Sad()
    {
        anim.Play("lv2_sad");
    }
}
