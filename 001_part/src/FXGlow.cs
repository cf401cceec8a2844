/*
 * Renders a full-screen post effect for the camera it sits on, in one of four modes. PreRender
 * calls Setup, which sizes shared static render textures from the screen and builds the inline
 * shader materials once, then points scene rendering at the full-size texture. PostRender
 * thresholds that image into smaller textures, then blurs or blends them depending on the mode. It
 * finally draws a full-screen quad to the screen with m_Mat2 or the built-in composite material.
 * The textures and materials are static, so all instances share them; CleanupRenderTex frees the
 * textures when render textures are off, and the next Setup rebuilds them.
 */
using UnityEngine;

public partial class FXGlow : MonoBehaviour{
	
	/// <summary>
	/// Overwritten in Setup with a quarter of the screen width.
	/// </summary>
	int m_GlowWidth = 200;
	int m_GlowHeight = 160;
	
	public int m_TextureScale = 1;
	
	/// <summary>
	/// Star, Glow and AfterImage render through the static textures; RadialBlur goes straight to
	/// the final composite.
	/// </summary>
	public enum Mode{
		Star = 0,
		Glow = 1,
		AfterImage = 2,
		RadialBlur = 3
	}
	public Mode m_EffectType = Mode.Glow;

	public float m_AlphaScale = 1.0f;
	public float m_Threshold = 0.2f;
	public float m_Size = 0.1f;
	public float m_Strength = 0.1f;
	public float m_Falloff = 1.0f;
	public float m_GlareBrightness = 1.0f;
	public float m_SourceBrightness = 1.0f;
	
	public Material m_Mat1;
	public Material m_Mat2;
	public Material m_Mat3;

	
	/// <summary>
	/// Shared by all instances and created only while m_Material is null.
	/// </summary>
	static Material m_Material;
	static Material m_Material2;
	static Material m_AfterImageMaterial;
	static Material m_CopyMaterial;
	
	/// <summary>
	/// handle holds the full-size scene and m_MedHandle a half-size copy; handle2 and handle3 are
	/// quarter-size buffers that the blur and after-image passes alternate between.
	/// </summary>
	static RenderTexture handle;
	static RenderTexture m_MedHandle;
	static RenderTexture handle2;
	static RenderTexture handle3;
	
	float m_Width;
	float m_Height;

	/// <summary>
	/// Chooses which of handle2 and handle3 AfterImage writes this frame; flipped every frame.
	/// </summary>
	bool m_FrameToggle = false;

	/// <summary>
	/// One blur tap: a texture-coordinate rectangle (x1,y1)-(x2,y2) and the color that weights it.
	/// </summary>
	struct BlurData{
		public float x1;
		public float y1;
		public float x2;
		public float y2;
		public Color color;
		public BlurData(float _x1, float _y1, float _x2, float _y2, Color c){
			this.x1 = _x1;
			this.y1 = _y1;
			this.x2 = _x2;
			this.y2 = _y2;
			this.color = c;
		}
		public override string ToString(){
			return string.Format("({0}, {1}) - ({2}, {3}), ({4},{5},{6},{7})", x1, y1, x2, y2, color.r, color.g, color.b, color.a);
		}
	};

	/// <summary>
	/// Runs on every PreRender, but textures are created only when null, so their sizes follow the
	/// screen only after CleanupRenderTex. Both glow sizes come from the width: an 800-wide screen
	/// gives 200 by 200 small buffers and a 400 by 400 medium one.
	/// </summary>
	void Setup(){
		Camera c = GetComponent(typeof(Camera)) as Camera;
		m_Width = c.GetScreenWidth();
		m_Height =  c.GetScreenHeight();

		m_GlowWidth = (int)(m_Width/4.0f);
		m_GlowHeight = (int)(m_Width/4.0f);

		switch(m_EffectType){
		
		case Mode.Star:
		case Mode.Glow:
		case Mode.AfterImage:
			if(handle == null){
				handle = new RenderTexture((int)m_Width, (int)m_Height, 24);
				// DontDestroyOnLoad keeps the textures across scene loads; only CleanupRenderTex
				// frees them.
				Application.DontDestroyOnLoad(handle);
				handle.SetBorderColor(new Color(0,0,0,0)); 
				handle.Create();
				// SetGlobalProperty binds the texture to the name that the shader strings sample,
				// RenderTex or SmallRenderTex.
				handle.SetGlobalProperty("RenderTex");
			}
			
			if(m_MedHandle == null){
				m_MedHandle = new RenderTexture(m_GlowWidth*2, m_GlowHeight*2, 0);
				m_MedHandle.Create();
				Application.DontDestroyOnLoad(m_MedHandle);
				m_MedHandle.SetBorderColor(new Color(0,0,0,0)); 
			}
			
			if(handle2 == null){
				handle2 = new RenderTexture(m_GlowWidth, m_GlowHeight, 0);
				handle2.Create();
				Application.DontDestroyOnLoad(handle2);
				handle2.SetGlobalProperty("SmallRenderTex");
			}
			
			if(handle3 == null){
				handle3 = new RenderTexture(m_GlowWidth, m_GlowHeight, 0);
				Application.DontDestroyOnLoad(handle3);
				handle3.Create();
				handle3.SetBorderColor(new Color(0,0,0,0)); 
			}
			break;
		}
		
		// The four materials are built together, so checking m_Material alone is enough.
		if(m_Material == null){
			m_Material = Material.Create("Shader \"SourceGlow\" {\n\tSubShader { Pass {\n \t\tZTest Always Cull Off ZWrite Off\n\t\tColor (0,0,0,[_AlphaScale]) \n\t\tSetTexture [RenderTex] { constantColor (0,0,0,1) combine texture, constant lerp (texture) ONE - primary  }\t\tSetTexture [RenderTex] { constantColor (0,0,0,[_Threshold]) combine previous * previous alpha  - constant alpha }\t}}\n}");
			m_Material2 = Material.Create("Shader \"DestGlow\" {\n\tSubShader { Pass {\n \t\tZTest Always Cull Off ZWrite Off\n\t\tProgram \"\" { SubProgram {\n\t\t\tLocal 0,(0,0,0,[_SourceBrightness])\n\t\t\tLocal 1,(0,0,0,[_GlareBrightness])\n\t\t\t\"!!RC1.0\n\t\t\t{ rgb {\n\t\t\t\tdiscard = tex0.rgb * const0.a;\n\t\t\t\tdiscard = tex1.rgb * const1.a;\n\t\t\t\tcol0 = sum();\n\t\t\t}}\n\t\t\tout.rgb = col0.rgb;\n\t\t\tout.a = col0.a;\"\n\t\t}} \t\tSetTexture [RenderTex] { combine previous }\n \t\tSetTexture [SmallRenderTex] {combine previous}\n  }}\n\tSubShader { Pass {\n \t\tZTest Always Cull Off ZWrite Off\n \t\tSetTexture [RenderTex] {constantColor (0,0,0,[_SourceBrightness]) combine texture * constant alpha}  \t\tSetTexture [SmallRenderTex] {constantColor (0,0,0,[_GlareBrightness]) combine texture * constant + previous} \t}}\n}");
			m_AfterImageMaterial = Material.Create("Shader \"AfterImage\" {\n\tSubShader { Pass {\n \t\tZTest Always Cull Off ZWrite Off\n\t\tSetTexture [RenderTex] { combine texture } \t\tSetTexture [SmallRenderTex] { constantColor (0,0,0,.9) combine previous lerp (constant) texture }\t}}\n}");
			
			m_CopyMaterial = Material.Create("Shader \"GlowCopyMater\" {\n\tSubShader { Pass {\n \t\tZTest Always Cull Off ZWrite Off\n\t\tSetTexture [RenderTex] { combine texture }\t}}\n}");
		}
	}
	

	
	
	/// <summary>
	/// Draws one quad over the whole target in 0..1 orthographic space; the v texture coordinate
	/// runs opposite to y, so the top edge samples v = 0.
	/// </summary>
	void DrawQuad(){
		GL.PushMatrix();
		GL.LoadOrtho();
		GL.Begin(GL.QUADS);
		GL.TexCoord2(0.0f, 0.0f);
		GL.Vertex3(0.0f, 1.0f, 0.1F);
		GL.TexCoord2(1.0f, 0.0f);
		GL.Vertex3(1.0f, 1.0f, 0.1F);
		GL.TexCoord2(1.0f, 1.0f);
		GL.Vertex3(1.0f, 0.0f, 0.1F);
		GL.TexCoord2(0.0f, 1.0f);
		GL.Vertex3(0.0f, 0.0f, 0.1F);
		GL.End();
		GL.PopMatrix();
	}
	
	/// <summary>
	/// Draws blurs in batches of Shader.textureUnitCount, one blur per texture unit; each unit gets
	/// its blur's color, and its rectangle as texture coordinates. Units past the end get a zero
	/// color and zero coordinates. With 6 blurs and 4 units, the first batch carries blurs 0–3 and
	/// the second carries blurs 4 and 5 plus two empty units.
	/// </summary>
	void DrawBlur(BlurData[] blurs, Material mat, bool clear){
		int numTextureUnits = Shader.textureUnitCount;
		int numBlurs = blurs.Length;
		
		BlurData empty = new BlurData(0,0,0,0,new Color(0,0,0,0));
		for(int i = 0; i < numBlurs; i+=numTextureUnits){
			for(int j = 0; j < numTextureUnits; j++){
				string colorKey = "_RTCol" + j;
				if(j+i < numBlurs){
					UnityEngine.ShaderProperties.SetColor(colorKey, blurs[i+j].color);
				}else{
					UnityEngine.ShaderProperties.SetColor(colorKey, new Color(0,0,0,0));
				}
			}
			
			// When clear is set, the first batch passes 0 and later batches pass 1; without clear,
			// every batch passes 1.
			GL.SetAppBlendModes(1, clear ? (i == 0 ? 0 : 1) : 1);
			mat.SetPass(0);
			
			for(int x = 0; x < numTextureUnits; x++){
				GL.MultiTexColor(x, (i+x < numBlurs) ? blurs[i+x].color : new Color(0,0,0,0));
			}
		
			GL.Begin(GL.QUADS);
			
			for(int x = 0; x < numTextureUnits; x++){
				BlurData b = (i+x >= numBlurs) ? empty : blurs[i+x];
				GL.MultiTexCoord2(x,b.x1, b.y1);
			}
			// Corners take (x1,y1), (x2,y1), (x2,y2), (x1,y2), in the same order as DrawQuad's
			// vertices.
			GL.Vertex3(0,1,0.1F);
			
			for(int y = 0; y < numTextureUnits; y++){
				BlurData b = (i+y >= numBlurs) ? empty : blurs[i+y];
				GL.MultiTexCoord2(y, b.x2, b.y1);
			}
			GL.Vertex3(1,1,0.1F);
			
			for(int z = 0; z < numTextureUnits; z++){
				BlurData b = (i+z >= numBlurs) ? empty : blurs[i+z];
				GL.MultiTexCoord2(z,b.x2,b.y2);
			}
			GL.Vertex3(1,0,0.1F);
			for(int a = 0; a < numTextureUnits; a++){
				BlurData b = (i+a >= numBlurs) ? empty : blurs[i+a];
				GL.MultiTexCoord2(a, b.x1, b.y2);
			}
			GL.Vertex3(0,0,0.1F);
			GL.End();
		}
	}
	
	/// <summary>
	/// Must run before the scene is drawn so that the scene lands in handle; with render textures
	/// off, the shared textures are released instead.
	/// </summary>
	void PreRender(){
		if(!RenderTexture.enabled){
			CleanupRenderTex();
			return;
		}
		Setup();
		switch(m_EffectType){
		case Mode.Star:
		case Mode.Glow:
		case Mode.AfterImage:
			RenderTexture.active = handle;
			break;
		}
	}
	
	/// <summary>
	/// The globals set here feed the shader strings built in Setup, so they must precede the
	/// SetPass calls below.
	/// </summary>
	void PostRender(){
		if(!RenderTexture.enabled){
			return;
		}
		
		UnityEngine.ShaderProperties.SetFloat("_Threshold", m_Threshold);
		UnityEngine.ShaderProperties.SetFloat("_AlphaScale", m_AlphaScale);
		UnityEngine.ShaderProperties.SetFloat("_GlareBrightness", m_GlareBrightness);
		UnityEngine.ShaderProperties.SetFloat("_SourceBrightness", m_SourceBrightness);
		
		switch(m_EffectType){
			case Mode.Star:
		
				// The thresholded scene goes into handle2; four passes then spread it along +x,
				// −x, +y and −y into handle3, and only the first passes true.
				RenderTexture.active = handle2;
				m_Material.SetPass(0);
				this.DrawQuad();
				RenderTexture.active = handle3;
				
				handle2.SetGlobalProperty("SmallRenderTex");
				BlurQuad(0,0,m_Size,0, m_Mat1, new Color(m_Strength, m_Strength, m_Strength, m_Strength), new Color(0,0,0,0), true);
				BlurQuad(0,0,-m_Size,0, m_Mat1, new Color(m_Strength, m_Strength, m_Strength, m_Strength), new Color(0,0,0,0), false);
				BlurQuad(0,0,0,m_Size, m_Mat1, new Color(m_Strength, m_Strength, m_Strength, m_Strength), new Color(0,0,0,0), false);
				BlurQuad(0,0,0,-m_Size, m_Mat1, new Color(m_Strength, m_Strength, m_Strength, m_Strength), new Color(0,0,0,0), false);

				RenderTexture.active = null;
				handle3.SetGlobalProperty("SmallRenderTex");
				break;
			
			case Mode.Glow:
				// Steps down twice, from full to half size with the threshold material and from
				// half to quarter with a plain copy, then blurs horizontally into handle3 and
				// vertically back into handle2.
				RenderTexture.active = m_MedHandle;
				handle.SetGlobalProperty("RenderTex");
				m_Material.SetPass(0);
				this.DrawQuad();
				
				m_MedHandle.SetGlobalProperty("RenderTex");
				RenderTexture.active =handle2;
				m_CopyMaterial.SetPass(0);
				DrawQuad();
				
				RenderTexture.active = handle3;
				handle2.SetGlobalProperty("SmallRenderTex");
				this.BlurQuad(0,0,m_Size,0, m_Mat1, new Color(m_Strength, m_Strength, m_Strength, m_Strength), new Color(0,0,0,0), true);
				this.BlurQuad(0,0,-m_Size,0, m_Mat1, new Color(m_Strength, m_Strength, m_Strength, m_Strength), new Color(0,0,0,0), false);
				
				RenderTexture.active = handle2;
				handle3.SetGlobalProperty("SmallRenderTex");
				this.BlurQuad(0,0,0,m_Size, m_Mat1, new Color(m_Strength, m_Strength, m_Strength, m_Strength), new Color(0,0,0,0), true);
				this.BlurQuad(0,0,0,-m_Size, m_Mat1, new Color(m_Strength, m_Strength, m_Strength, m_Strength), new Color(0,0,0,0), false);
				
				RenderTexture.active = null;
				
				// RenderTex was moved to m_MedHandle above, so both bindings are reset for the
				// final composite and the next frame's threshold pass.
				handle.SetGlobalProperty("RenderTex");
				handle2.SetGlobalProperty("SmallRenderTex");
				
				break;
				
			case Mode.AfterImage:
				// Ping-pong: with the toggle false, handle2 is written from handle3 (the last
				// frame's result) and then bound for the composite; next frame the roles swap.
				RenderTexture.active = (m_FrameToggle ? handle3 : handle2);
				
				if(m_FrameToggle){
					handle2.SetGlobalProperty("SmallRenderTex");
				}else{
					handle3.SetGlobalProperty("SmallRenderTex");
				}
				
				m_AfterImageMaterial.SetPass(0);
				DrawQuad();
				
				RenderTexture.active = null;
				
				if(m_FrameToggle){
					handle3.SetGlobalProperty("SmallRenderTex");
				}else{
					handle2.SetGlobalProperty("SmallRenderTex");
				}
				m_FrameToggle = !m_FrameToggle;
				break;
				
			// No texture work is done; only the final composite runs.
			case Mode.RadialBlur:
				RenderTexture.active = null;
				break;
		}
		// Draws the final image to the screen; m_Mat2 replaces the built-in composite when
		// assigned.
		if(m_Mat2 != null){
			m_Mat2.SetPass(0);
		}else{
			m_Material2.SetPass(0);
		}
		DrawQuad();
	}
	
	/// <summary>
	/// Nulling each field lets Setup create fresh textures on the next PreRender that has render
	/// textures on.
	/// </summary>
	void CleanupRenderTex(){
		Object.DestroyObject(handle); handle = null;
		Object.DestroyObject(handle2); handle2 = null;
		Object.DestroyObject(handle3); handle3 = null;
		Object.DestroyObject(m_MedHandle); m_MedHandle = null;
		RenderTexture.active = null;
	}
	
	void RemoveFromManager(){
	}
	
}
