/*
 * Dresses the girl's armature on the ending screen with the makeup chosen earlier, which Start
 * reads from GameManager. Each setter treats index 0 as nothing chosen and makes no change.
 * Otherwise it loads a numbered image from streaming assets and applies it in the load callback,
 * so results appear asynchronously. Lip colour is a tint on the shared hsv material, set by
 * SetMouthColor through SetHSV, and End raises EndAnimAction for listeners.
 */
using UnityEngine;
using UnityEngine.UI;
using Bones2D;
using DG.Tweening;
using System;
public class EndingMakeUpManager : MonoBehaviour {
	/// <summary>
	/// Fetched from this GameObject in Start; every frame or mesh swap in the setters needs it, so
	/// they must not run before Start.
	/// </summary>
	Armature girlArm;


	public Slot eyeshadowLeftSlot;
	public Slot eyeshadowRightSlot;
	public Slot blusherSlot;

	public SpriteRenderer eyelash;
	public SpriteFrame eyelight;

	public SpriteFrame eyeShadowLeft;
	public SpriteFrame eyeShadowRight;

	public SpriteMesh lipUp;

	public SpriteMesh lipDown;

	public SpriteRenderer blusher;



	public Texture upTex, downTex;

	public Material hsv;

	public Material spriteDefault;


	public Slot eyelightSlot;

	public Material eyelightDefault;


	// Use this for initialization
	void Start () {
		girlArm = GetComponent<Armature>();
		SetBlusher(GameManager.Instance.blusherIndex);
		SetEyelight(GameManager.Instance.eyeFigureIndex);
		SetEyeLash(GameManager.Instance.eyeLashIndex);
		SetEyeShadow(GameManager.Instance.eyeshadowTexture);

		// Lip priority: a mouth style wins over a lip figure, which wins over a bare colour, and
		// only one branch runs.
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


	/// <summary>
	/// Raised by End; the null check means End does nothing when no listener is attached.
	/// </summary>
	public event Action EndAnimAction;

	public void SetBlusher(int index)
	{

		if (index != 0)
		{
			string path = GameConfigs.GetStreamPath("Level2/blusher/blusher_", index);

			ResManager.Instance.LoadSpriteFromStreamingAsset(path, (obj) =>
			{
				// Sets the slot's displayIndex to 1, then shows the loaded sprite on the separate
				// blusher renderer and activates it.
				blusherSlot.displayIndex = 1;

				blusher.sprite = obj;

				blusher.gameObject.SetActive(true);
			});

		}
	}


	public void SetEyelight(int index)
	{
		if (index != 0)
		{
		
			// Reset to unit scale before loading; the callback then shrinks it to 0.45 and moves
			// it into place.
			eyelight.gameObject.transform.localScale = Vector3.one;

			string path = GameConfigs.GetStreamPath("Level2/smalleyelight/smalleyelight_", index);

			ResManager.Instance.LoadTexture2DFromStreamingAsset(path, (tex) =>
			{

				// Puts the eyelight slot on display 0 before the frame's texture is replaced with
				// the eyelight material.
				eyelightSlot.displayIndex = 0;

				girlArm.ChangeSpriteFrame(eyelight,tex,eyelightDefault);

				// 闪光 小的
				eyelight.transform.localScale = new Vector3(0.45f, 0.45f, 1);
				eyelight.transform.localPosition = new Vector3(-0.28f, 0.02f, -0.018f);

			},false,true);

		}
	}


	public void SetEyeLash(int index)
	{
		if (index != 0)
		{
			string path = GameConfigs.GetStreamPath("Level2/smalleyelash/smalleyelash_", index);

			ResManager.Instance.LoadSpriteFromStreamingAsset(path,(sp)=>{


				eyelash.sprite = sp;

			});

		}
	}


	public void SetEyeShadow(Texture tex)
	{
		if (tex != null)
		{
			// Both eyes use the same texture; the right frame gets a negative X scale, so it draws
			// mirrored.
			girlArm.ChangeSpriteFrame(eyeShadowLeft,tex,spriteDefault, true);
			eyeShadowLeft.transform.localScale = new Vector3(0.1f, 0.1f, 1);

			eyeShadowRight.transform.localScale = new Vector3(-0.1f, 0.1f, 1);


			eyeShadowRight.transform.localPosition = new Vector3(-0.072f, 0.22f, 0);
			eyeShadowLeft.transform.localPosition = new Vector3(-0.043f, -0.21f, 0f);
			girlArm.ChangeSpriteFrame(eyeShadowRight,tex,spriteDefault, true);

		}
	}


	/// <summary>
	/// The upper and lower textures load independently, and each callback swaps in only its own
	/// half, so the halves can appear at different moments.
	/// </summary>
	public void SetLip(int index, string lipUpUrl, string lipDownUrl, bool isMouthStyle = false)
	{
	
		ResManager.Instance.LoadTexture2DFromStreamingAsset(lipUpUrl, (tex) =>
		{

			// A mouth style always keeps the default material; a lip figure is tinted only when a
			// lip colour was also picked.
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
				// Writes the same three floats as the upper-lip callback, so whichever callback
				// runs second leaves the tint as it was.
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
	/// Used when neither a style nor a figure was chosen: the serialized upTex and downTex are
	/// drawn with the tinted material.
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
		// Maps a colour index to hue, saturation and value. For example, 7 gives hue 186,
		// saturation 1.56 and value 1, while any index outside 1 to 16 leaves the material
		// unchanged.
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

	public void End()
	{
		if (EndAnimAction != null)
		{
			EndAnimAction();
		}
	}


	/// <summary>
	/// Writes into the hsv material itself, so every renderer that uses it picks up the new tint.
	/// </summary>
	public void SetHSV(float value, float value1, float value2)
	{
		hsv.SetFloat("_Hue", value);
		hsv.SetFloat("_Saturation", value1);
		hsv.SetFloat("_Value", value2);
	}

}
