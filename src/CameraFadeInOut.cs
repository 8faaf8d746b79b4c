/*
 * While the fade manager reports a fade in progress, draws a full-screen quad after the camera
 * renders, tinted with the fade material's current color.
 */
using UnityEngine;

public class CameraFadeInOut : MonoBehaviour {
	[SerializeField]
	private ScreenFadeManager m_fadeManager;

    void OnPostRender() {
		if (m_fadeManager != null) {
			if (m_fadeManager.GetIsFading ()) {
				m_fadeManager.m_FadeMaterial.SetPass(0);
				GL.PushMatrix();
				// LoadOrtho maps the viewport to 0..1, so the four unit vertices cover the whole
				// screen.
				GL.LoadOrtho();
				GL.Color(m_fadeManager.m_FadeMaterial.color);
				GL.Begin(GL.QUADS);
				GL.Vertex3( 0, 0, 0 );
				GL.Vertex3( 0, 1, 0 );
				GL.Vertex3( 1, 1, 0 );
				GL.Vertex3( 1, 0, 0 );
				GL.End();
				GL.PopMatrix();			
			}
		}
    } 
}
