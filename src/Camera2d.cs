using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
namespace Neon
{
    /// <summary>
    /// A 2D view transform built from a centre position, a rotation and separate X and Y zoom.
    /// </summary>
    public class Camera2d
    {
        public Matrix _transform; // Matrix Transform
        public float _rotation = 0f;
        public float _xzoom = 1;
        public float _yzoom = 1;
        public Vector2 _pos = new Vector2(399, 301);

        public Camera2d()
        {
        }

        /// <summary>
        /// Order matters. The camera first moves _pos to the origin, then rotates and scales, then
        /// shifts to the viewport centre, so zoom and rotation pivot on _pos at mid-screen. Z is
        /// scaled by 0.
        /// </summary>
        public Matrix get_transformation(GraphicsDevice g) // Zoom around center
        {
            _transform =
                Matrix.CreateTranslation(new Vector3(-_pos.X, -_pos.Y, 0)) *
                                       Matrix.CreateRotationZ(_rotation) *
                                       Matrix.CreateScale(new Vector3(_xzoom, _yzoom, 0)) *
                                       Matrix.CreateTranslation(new Vector3(g.Viewport.Width * .5f, g.Viewport.Height * .5f, 0));
            return _transform;
        }

        /// <summary>
        /// Arrow keys pan one world unit per call. A raises X zoom by 0.001 and S lowers Y zoom by
        /// 0.001 while it stays above 0.001, so the view never collapses or flips.
        /// </summary>
        public void control()
        {

            KeyboardState k = Keyboard.GetState();
            if (k.IsKeyDown(Keys.Right))
                _pos.X += 1;
            if (k.IsKeyDown(Keys.Left))
                _pos.X -= 1;
            if (k.IsKeyDown(Keys.Up))
                _pos.Y -= 1;
            if (k.IsKeyDown(Keys.Down))
                _pos.Y += 1;

            if (k.IsKeyDown(Keys.A))
                _xzoom += .001f;
            if (k.IsKeyDown(Keys.S) && _yzoom > .001f)
                _yzoom -= .001f;


        }
    }
}
