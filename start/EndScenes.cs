using UnityEngine;
using static SceneKit;

/// <summary>Builders of the scenes between and after levels: the upgrade shop and the game end.</summary>
public static class EndScenes
{
	static readonly string[] iconNames = { "IconPrimaryShots", "IconSecondaryShots", "IconShipSpeed", "IconPrimaryDamage", "IconSecondaryDamage", "IconShipArmor", "IconPrimaryRate", "IconSecondaryRate", "IconHypercharge" };

	public static void Upgrade()
	{
		var cam = MainCamera();
		var shop = cam.AddComponent<scriptUpgradeScreen>();
		shop.BG = Art("BG", 0, 1, null, 3.95f).transform;
		shop.crystalsNameText = Text("crystalsNameText", "", -6.5f, 3.5f).transform;
		shop.crystalsText = Text("crystalsText", "", -6.5f, 2.8f).transform;
		shop.tipText = Text("tipText", "", 0, -4.3f).transform;
		shop.infoText = Text("infoText", "", 5.5f, -2.6f).transform;
		shop.Icons = new GameObject[9];
		for (int i = 0; i < 9; i++)
		{
			var go = Art(iconNames[i], -3.5f + 3.5f * (i % 3), 2.6f - 2.4f * (i / 3));
			go.AddComponent<BoxCollider>().size = new Vector3(2.5f, 2, 0.1f);
			var icon = go.AddComponent<scriptUpgradeIcon>();
			icon.nameText = Text("nameText", "", 0, 0.7f, go.transform).transform;
			icon.infoText = Text("infoText", "", 0, 0.2f, go.transform).transform;
			icon.costText = Text("costText", "", 0, -0.3f, go.transform).transform;
			icon.completeText = Text("completeText", "", 0, -0.3f, go.transform).transform;
			icon.glow = Art("glow", 0, 0, go.transform, 0.1f).transform;
			icon.lockIcon = Art("lockIcon", 0.8f, 0.6f, go.transform).transform;
			icon.level = Art("level", 0, -0.8f, go.transform).transform;
			shop.Icons[i] = go;
		}
		var next = Text("Continue", "CONTINUE", 5.5f, -3.5f, null, true);
		shop.continueGlow = Art("continueGlow", 0, 0, next.transform, 0.1f).transform;
		shop.continueGlow.gameObject.AddComponent<scriptUpgradeContinue>();
		shop.arrows = new[] { Art("arrowSecondaryDamage", 0, 0.1f).transform, Art("arrowSecondaryRate", 0, -2.3f).transform };
	}

	public static void GameEnd()
	{
		var end = MainCamera().AddComponent<scriptGameEnd>();
		end.scoreText = Text("scoreText", "", 0, 1.9f).transform;
		end.nameText = Text("textNameInput", "", 0, 0.8f, null, true).transform;
		end.textName = Text("EnterText", "PRESS U TO ENTER YOUR NAME", 0, -0.5f, null, true).transform;
		end.buttonU = Art("buttonU", -4, -0.5f).transform;
		end.textSubmit = Hidden(Text("SubmitText", "PRESS Y TO SUBMIT YOUR SCORE", 0, -1.3f, null, true)).transform;
		end.buttonY = Hidden(Art("buttonY", -4, -1.3f)).transform;
		end.textSent = Hidden(Text("textSent", "YOUR SCORE WAS SENT", 0, -2.3f)).transform;
		end.textError = Hidden(Text("textError", "YOUR SCORE COULD NOT BE SENT", 0, -2.3f)).transform;
		end.texts = new Transform[0];
		Text("Backtext", "CONTINUE", -5, -4, null, true);
	}
}
