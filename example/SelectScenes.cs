// The bike-select, engine-sound and build-bike screens.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Host
{
	static void AddSelectScenes()
	{
		scenes["MenuEngineSound"] = () =>
		{
			MenuSingletons();
			Transform canvas = Obj("Canvas").transform;
			MenuEngineSound m = Add<MenuEngineSound>("MenuEngineSound");
			m.txtEngineSoundNumber = Txt("TxtEngineSoundNumber", canvas);
			m.txtEngineSound = Txt("TxtEngineSound", canvas);
			m.gtBtnBack = Gt("GtBtnBack", 0.1f, 0.1f);
			m.gtBtnNext = Gt("GtBtnNext", 0.9f, 0.1f);
			m.gtBtnUp = Gt("GtBtnUp", 0.85f, 0.6f);
			m.gtBtnDown = Gt("GtBtnDown", 0.85f, 0.4f);
			m.listAllGts = new List<GUITexture> { m.gtBtnBack, m.gtBtnNext, m.gtBtnUp, m.gtBtnDown };
			m.txtLoadingWindow = Tex("GUI/LoadingWindow");
			m.gaugeNeedleTexture = Tex("GUI/GaugeNeedle");
			m.GUIStyleSlider = new GUIStyle { name = "RevSlider", fixedWidth = 470, fixedHeight = 40 };
			m.GUIStyleHandle = new GUIStyle { name = "RevHandle", fixedWidth = 40, fixedHeight = 40 };
			EnginePreviewerMenuJS p = Add<EnginePreviewerMenuJS>("EnginePreviewer");
			p.engine = p.gameObject.AddComponent<EnginePreviewer>();
			p.menuEngineSound = m;
			m.enginePreviewerMenuJS = p;
		};
	}
}
