/*
 * Applies the makeup chosen earlier, which Start reads from GameManager, to the girl's armature on
 * this GameObject. Each setter ignores index 0 and otherwise loads a numbered image from streaming
 * assets, applying it in the load callback. Changes therefore show only after loading finishes.
 * Lips follow a priority of mouth style, then lip figure, then plain colour. Lip colour is a tint
 * on the shared hsv material, written by SetMouthColor through SetHSV.
 */
using UnityEngine;
using UnityEngine.UI;
using Bones2D;
public class MakeUpMangaer : MonoBehaviour
{

    /// <summary>
    /// Fetched in Start; the frame and mesh swaps in the setters depend on it.
    /// </summary>
    Armature girlArm;
    public Slot eyeshadowLeftSlot;
    public Slot eyeshadowRightSlot;
    public Slot blusherSlot;

    public SpriteFrame eyeShadowLeft;
    public SpriteFrame eyeShadowRight;

    public SpriteMesh lipUp;
    public SpriteMesh lipDown;

    public SpriteRenderer blusher;
    public SpriteRenderer eyelash;

    public SpriteRenderer eyelight;

    public Texture upTex, downTex;

    public Material hsv;

    public Material spriteDefault;


    public Material eyelightMat,eyelashMat;

    public Slot eyelightSlot;


    // Use this for initialization
    void Start()
    {
        girlArm = GetComponent<Armature>();
        SetBlusher(GameManager.Instance.blusherIndex);
        SetEyelight(GameManager.Instance.eyeFigureIndex);
        SetEyeLash(GameManager.Instance.eyeLashIndex);
        SetEyeShadow(GameManager.Instance.eyeshadowTexture);
        
        // Only one branch runs, so a lip colour on its own is applied only when neither a style
        // nor a figure was picked.
        if (GameManager.Instance.lipStyleIndex != 0)
        {
            SetLip(GameManager.Instance.lipStyleIndex, GameConfigs.GetStreamPath("Level2/smallmouthstyle/smallmouthstyleup_", GameManager.Instance.lipStyleIndex), GameConfigs.GetStreamPath("Level2/smallmouthstyle/smallmouthstyledown_", GameManager.Instance.lipStyleIndex), true);

        }
        else if (GameManager.Instance.lipFigureIndex != 0)
        {
            SetLip(GameManager.Instance.lipFigureIndex, GameConfigs.GetStreamPath("Level2/smallmouthfigure/smallmouthfigureup_", GameManager.Instance.lipFigureIndex), GameConfigs.GetStreamPath("Level2/smallmouthfigure/smallmouthfiguredown_", GameManager.Instance.lipFigureIndex));
        }
        else
        {
            SetLipColor(GameManager.Instance.lipColorIndex);
        }

    }



    public void SetBlusher(int index)
    {

        if (index != 0)
        {
            string path = GameConfigs.GetStreamPath("Level2/blusher/blusher_", index);

            ResManager.Instance.LoadSpriteFromStreamingAsset(path, (obj) =>
            {
                // Hides the armature's own blusher slot and shows the loaded sprite on the
                // separate blusher renderer instead.
                blusherSlot.gameObject.SetActive(false);


                blusher.sprite = obj;

            });




        }
    }


    public void SetEyelight(int index)
    {
        if (index != 0)
        {


            string path = GameConfigs.GetStreamPath("Level2/smalleyelight/smalleyelight_", index);

            // Loaded as a sprite and assigned directly, so nothing changes here in material, scale
            // or position.
            ResManager.Instance.LoadSpriteFromStreamingAsset(path, (sp) =>
            {

                eyelight.sprite = sp;
            });


        }
    }


    public void SetEyeLash(int index)
    {
        if (index != 0)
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
        if (tex != null)
        {

            // One texture serves both eyes; the right frame's negative X scale draws it mirrored,
            // and each frame gets its own fixed offset.
            girlArm.ChangeSpriteFrame(eyeShadowLeft, tex,spriteDefault, true);
            eyeShadowLeft.transform.localScale = new Vector3(0.1f, 0.1f, 1);

            eyeShadowRight.transform.localScale = new Vector3(-0.1f, 0.1f, 1);


            eyeShadowRight.transform.localPosition = new Vector3(-0.07f, 0.2f, 0);
            eyeShadowLeft.transform.localPosition = new Vector3(-0.022f, -0.203f, 0);

            girlArm.ChangeSpriteFrame(eyeShadowRight, tex, spriteDefault, true);
        }
    }


    /// <summary>
    /// The two URLs choose the images. The upper and lower halves load separately, and each half is
    /// swapped in when its own load finishes.
    /// </summary>
    public void SetLip(int index, string lipUpUrl, string lipDownUrl, bool isMouthStyle = false)
    {
		ResManager.Instance.LoadTexture2DFromStreamingAsset(lipUpUrl, (tex) =>
			{
					

				// A mouth style always keeps the default material; a lip figure is tinted only if
				// a lip colour was also chosen.
				if (GameManager.Instance.lipColorIndex != 0 && !isMouthStyle)
				{
						SetMouthColor(GameManager.Instance.lipColorIndex);

				girlArm.ChangeSpriteMesh(lipUp, tex, hsv);
				}
				else
				{
				girlArm.ChangeSpriteMesh(lipUp, tex, spriteDefault);
				}

			},false,true);

		ResManager.Instance.LoadTexture2DFromStreamingAsset(lipDownUrl, (tex) =>
			{

				if (GameManager.Instance.lipColorIndex != 0 && !isMouthStyle)
				{
				// Sets the same three material floats as the upper-lip callback, so whichever
				// callback finishes second leaves the tint as it was.
				SetMouthColor(GameManager.Instance.lipColorIndex);

				girlArm.ChangeSpriteMesh(lipDown, tex, hsv);
				}
				else
				{
				girlArm.ChangeSpriteMesh(lipDown, tex, spriteDefault);
				}
			},false,true);

    }

    /// <summary>
    /// Fallback when no shaped lip was chosen: the serialized upTex and downTex are drawn with the
    /// tinted material.
    /// </summary>
    public void SetLipColor(int index)
    {
        if (index != 0)
        {
            SetMouthColor(index);
            girlArm.ChangeSpriteMesh(lipUp,upTex,hsv);
            girlArm.ChangeSpriteMesh(lipDown, downTex, hsv);

        }
    }

    public void SetMouthColor(int index)
    {
        // Example: index 12 sets hue 12, saturation 1.27 and value 0.95, while any index outside 1
        // to 16 leaves the previous tint in place.
        switch (index)
        {
            case 1:
                SetHSV(359, 1f, 1.4f);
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
                SetHSV(255, 1f, 1.3f);
                break;
            case 6:
                SetHSV(233, 1, 1.27f);
                break;
            case 7:
                SetHSV(186, 1.56f, 1);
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
        }
    }


    /// <summary>
    /// Changes the shared material itself, so all renderers using hsv, both lip halves included,
    /// take the new values at once.
    /// </summary>
    public void SetHSV(float value, float value1, float value2)
    {
        hsv.SetFloat("_Hue", value);
        hsv.SetFloat("_Saturation", value1);
        hsv.SetFloat("_Value", value2);
    }

}
