/*
 * Debug menu page with R, G and B rows that step the scene's ambient light colour by 0.01, passing
 * limits of 0 and 1 to varyFloat.
 */
using System.Collections;
using UnityEngine;

public class DebugMenuAmbientLight : DebugMenuBase {
	private enum eItem {
		R			,
		G			,
		B			,
		Max			,
	}
	
	Color color_ = Color.black;
	
	private IEnumerator Start()
	{
		yield return StartCoroutine( onStart( (int)eItem.Max, "AmbientLight" ) );
		
		// The colour is copied only after onStart finishes, and later edits work from this copy.
		color_ = RenderSettings.ambientLight;
	}

	public override void execute()
	{
		float val = color_.r;
		if( varyFloat( (int)eItem.R, ref val, 0.01f, 0f, 1f ) )	{
			Color color = color_;
			color.r = val;
			color_ = color;
			// Each change writes the whole cached colour back, so a change to the ambient light
			// made elsewhere after Start is overwritten here.
			RenderSettings.ambientLight = color_;
		}

		val = color_.g;
		if( varyFloat( (int)eItem.G, ref val, 0.01f, 0f, 1f ) )	{
			Color color = color_;
			color.g = val;
			color_ = color;
			RenderSettings.ambientLight = color_;
		}


		val = color_.b;
		if( varyFloat( (int)eItem.B, ref val, 0.01f, 0f, 1f ) )	{
			Color color = color_;
			color.b = val;
			color_ = color;
			RenderSettings.ambientLight = color_;
		}
	
		
	}
	
	public override void draw()
	{
		drawItem( (int)eItem.R, "R : " + RenderSettings.ambientLight.r );
		drawItem( (int)eItem.G, "G : " + RenderSettings.ambientLight.g );
		drawItem( (int)eItem.B, "B : " + RenderSettings.ambientLight.b );
	}
}
