using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GFX;
using Xunit;
using D3D = Microsoft.DirectX.Direct3D;
using Vertex = Microsoft.DirectX.Direct3D.CustomVertex.PositionTextured;

namespace MapEditor.Tests
{
    /// <summary>
    /// GFX.D3D's device on a 256 x 128 panel, read back from the Direct3D stand-in it draws through;
    /// the images are the program's tileset (256 x 128 px, 8 x 4 tiles of 32 px).
    /// </summary>
    public class GfxTests : IDisposable
    {
        /// <summary>
        /// A relative path, resolved against the working directory that the constructor sets.
        /// </summary>
        private const string Tileset = "Tilesets/Default.png";

        /// <summary>
        /// A plain IViewport whose pan and size a test sets directly.
        /// </summary>
        private class Viewport : IViewport
        {
            public PointF Pan { get; set; }
            public SizeF Size { get; set; }
        }

        private readonly Panel _window = new Panel { Size = new Size(256, 128) };
        private readonly GFX.D3D.Device _device;
        private readonly D3D.Device _direct3D;

        public GfxTests()
        {
            Directory.SetCurrentDirectory(Path.GetDirectoryName(typeof(GfxTests).Assembly.Location));
            _device = new GFX.D3D.Device(_window);
            _direct3D = MainWindowTests.Direct3D(_device);
        }

        public void Dispose()
        {
            _device.Dispose();
            _window.Dispose();
        }

        [Fact]
        public void AFrameTakesItsTransformsFromTheViewportOrTheWindow()
        {
            Assert.True(_device.StartRender());
            // With no viewport, the projection scales the window's 256 x 128 pixels to a span of
            // 2: 2/256 across, and -2/128 down, so the y axis is flipped.
            Assert.Equal(new[] { 2f / 256, -2f / 128 }, new[] { _direct3D.Transform.Projection.M11, _direct3D.Transform.Projection.M22 });
            _device.EndRender();
            Assert.False(_direct3D.InScene);

            // The viewport's size replaces the window's in the projection, and its pan (50, 20)
            // moves the world by (-50, -20).
            _device.ActiveViewport = new Viewport { Pan = new PointF(50, 20), Size = new SizeF(512, 256) };
            Assert.True(_device.StartRender());
            Assert.Equal(new[] { 2f / 512, -2f / 256 }, new[] { _direct3D.Transform.Projection.M11, _direct3D.Transform.Projection.M22 });
            Assert.Equal(new[] { -50f, -20f }, new[] { _direct3D.Transform.World.M41, _direct3D.Transform.World.M42 });
            _device.EndRender();

            // A lost device skips frames; a Present that finds it lost still ends the frame.
            _direct3D.Lost = true;
            Assert.False(_device.StartRender());
            _direct3D.Lost = false;
            Assert.True(_device.StartRender());
            // The device becomes lost between StartRender and Present, yet EndRender still leaves
            // the scene closed.
            _direct3D.Lost = true;
            _device.EndRender();
            Assert.False(_direct3D.InScene);
            _direct3D.Lost = false;

            // A window with no area also makes StartRender return false.
            _window.Size = Size.Empty;
            Assert.False(_device.StartRender());
        }

        [Fact]
        public void SpritesShareATextureAndAreDrawnPerBucketAndAtTheFrameEnd()
        {
            ISprite first = _device.SpriteFactory.ConstructSprite(Tileset), second = _device.SpriteFactory.ConstructSprite(Tileset);
            // The sheet size is the loaded image's size, 256 x 128.
            Assert.Equal(new Size(256, 128), first.SpriteSheetSize);

            _device.StartRender();
            first.Draw(10, 20, 0, new PointF(64, 32), new SizeF(32, 32));
            second.Draw(new PointF(0, 0), new SizeF(64, 64), 0, PointF.Empty, new SizeF(32, 32));
            // Sprite draws are held back until the frame ends.
            Assert.Empty(_direct3D.Draws);
            _device.EndRender();

            // The two sprites share one texture, so they come out as a single draw.
            D3D.DrawCall draw = _direct3D.Draws.Single();
            Vertex[] quad = (Vertex[])draw.Vertices;
            // The first sprite sits at (10, 20), and its source (64, 32) in the 256 x 128 sheet
            // gives u 64/256 = 0.25 and v 32/128 = 0.25.
            Assert.Equal(new[] { 10f, 20f, 0.25f, 0.25f }, new[] { quad[0].X, quad[0].Y, quad[0].Tu, quad[0].Tv });
            // The opposite corner is at (10 + 32, 20 + 32), with u (64 + 32)/256 = 0.375 and v (32
            // + 32)/128 = 0.5.
            Assert.Equal(new[] { 42f, 52f, 0.375f, 0.5f }, new[] { quad[2].X, quad[2].Y, quad[2].Tu, quad[2].Tv });
            // Each quad has four vertices, so quad[6] is the second sprite's opposite corner:
            // destination (0, 0) + (64, 64), with source corner (32, 32) giving u 0.125 and v
            // 0.25.
            Assert.Equal(new[] { 64f, 64f, 0.125f, 0.25f }, new[] { quad[6].X, quad[6].Y, quad[6].Tu, quad[6].Tv });

            // A full bucket of 1000 sprites is drawn at once; the rest wait for the frame's end.
            _device.StartRender();
            for (int i = 0; i < 1001; i++)
                first.Draw(i, 0, 0, PointF.Empty, new SizeF(32, 32));
            // The 1000th sprite fills the bucket, so 1000 x 4 = 4000 vertices are drawn during the
            // frame, while the 1001st waits.
            Assert.Equal(4000, _direct3D.Draws.Single().Vertices.Length);
            _device.EndRender();
            // BeginScene cleared the earlier draws, so these two are this frame's full bucket and
            // its one leftover sprite.
            Assert.Equal(new[] { 4000, 4 }, _direct3D.Draws.Select(d => d.Vertices.Length));
            D3D.Texture shared = draw.Texture;
            // Both draws reuse the texture from the first frame, because its sprites are still
            // alive.
            Assert.Same(shared, _direct3D.Draws[1].Texture);

            // The texture stays loaded until its last sprite is disposed.
            first.Dispose();
            ISprite third = _device.SpriteFactory.ConstructSprite(Tileset);
            second.Dispose();
            third.Dispose();
            // The third sprite joined after the first was disposed, and the texture is freed only
            // once the second and third are disposed too.
            Assert.True(shared.Disposed);
            _device.StartRender();
            _device.SpriteFactory.ConstructSprite(Tileset).Draw(0, 0, 0, PointF.Empty, new SizeF(32, 32));
            _device.EndRender();
            // A sprite made after that loads a new texture.
            Assert.NotSame(shared, _direct3D.Draws.Single().Texture);
        }

        [Fact]
        public void ATileSheetWritesAQuadPerTileAndDrawsAtAnOffset()
        {
            ITileSheet sheet = _device.TileSheetFactory.ConstructTileSheet(3, 2, Tileset, 32, 32);
            sheet[1, 1] = new GFX.Tile(19);
            // Tile 32 is out of range, because the 8 x 4 tileset has only 32 tiles, numbered 0 to
            // 31.
            Assert.Throws<ArgumentOutOfRangeException>(() => sheet[0, 0] = new GFX.Tile(32));
            Assert.True(sheet.NeedsUpdate);
            // Setting a tile marks the sheet for Update, which rewrites its vertices.
            sheet.Update();

            _device.StartRender();
            sheet.Draw(10, 20, 0);
            D3D.DrawCall draw = _direct3D.Draws.Single();
            // There are 6 tiles with 4 vertices each.
            Assert.Equal(3 * 2 * 4, draw.Vertices.Length);
            Assert.Equal(Tileset, draw.Texture.Filename);
            // The offset (10, 20) goes into that draw's world transform, and afterwards the
            // device's world transform is back at 0.
            Assert.Equal(new[] { 10f, 20f }, new[] { draw.World.M41, draw.World.M42 });
            Assert.Equal(0f, _direct3D.Transform.World.M41);

            // Tile 19 of a tileset 8 tiles wide is column 3, row 2; its quad is the fifth.
            Vertex corner = ((Vertex[])draw.Vertices)[(1 * 3 + 1) * 4];
            Assert.Equal(new[] { 32f, 32f, 3f / 8, 2f / 4 }, new[] { corner.X, corner.Y, corner.Tu, corner.Tv });
            _device.EndRender();
        }

        [Fact]
        public void ASheetOfMoreThan10922TilesGivesItsLastTileBothTriangles()
        {
            // 110 x 100 = 11,000 tiles need 44,000 vertices and 66,000 indices, which is more than
            // 65,535. Every index value, at most 43,999, still fits a ushort.
            ITileSheet sheet = _device.TileSheetFactory.ConstructTileSheet(110, 100, Tileset, 32, 32);
            sheet.Update();
            sheet.Draw(0, 0, 0);

            // Tile 10,999's vertices start at 43,996; its six indices end the 66,000.
            ushort[] indices = (ushort[])_direct3D.Indices.Data;
            // Tile 10,999 starts at vertex 10,999 * 4 = 43,996 and index 10,999 * 6 = 65,994. Its
            // triangles are (0, 1, 2) and (0, 2, 3), offset by 43,996.
            Assert.Equal(new ushort[] { 43996, 43997, 43998, 43996, 43998, 43999 }, indices.Skip(65994));
            Assert.Equal(new ushort[] { 0, 1, 2, 0, 2, 3 }, indices.Take(6));
        }

        [Fact]
        public void TextIsDrawnAtAPointOrAlignedInAnArea()
        {
            using (IFont font = _device.FontFactory.ConstructFont("DejaVu Sans", 12, true))
            {
                RectangleF area = new RectangleF(0, 0, 100, 50);
                _device.StartRender();
                font.Draw("Hi", 5, 6, 0);
                font.Draw("Text", area, 0, TextAlignment.Default);
                font.Draw("Text", area, 0, TextAlignment.Right | TextAlignment.Bottom);
                font.Draw("Text", area, 0, TextAlignment.HorizontalCentre | TextAlignment.VerticalCentre);
                _device.EndRender();

                Rectangle[] drawn = _direct3D.Draws.Select(d => d.TextRectangle).ToArray();
                Assert.Equal("Hi", _direct3D.Draws[0].Text);
                // Text drawn at a point gets a 200 x 200 rectangle starting there, while Default
                // alignment uses the area as it is.
                Assert.Equal(new Rectangle(5, 6, 200, 200), drawn[0]);
                Assert.Equal(new Rectangle(0, 0, 100, 50), drawn[1]);
                Point right = drawn[2].Location, centre = drawn[3].Location;
                // Right and bottom alignment move the rectangle inside the area by the space the
                // measured text leaves, so its corner falls strictly between 0 and 100 across and
                // 0 and 50 down.
                Assert.InRange(right.X, 1, 99);
                Assert.InRange(right.Y, 1, 49);
                // Centring moves it by about half that space, allowing 1 px for rounding: a
                // right-aligned X of 60 gives a centred X of 29 to 31.
                Assert.InRange(centre.X, right.X / 2 - 1, right.X / 2 + 1);
                Assert.InRange(centre.Y, right.Y / 2 - 1, right.Y / 2 + 1);
            }
        }

        [Fact]
        public void AGridDrawsTheLinesOfItsCells()
        {
            using (IGrid grid = _device.GridFactory.ConstructGrid())
            {
                _device.StartRender();
                grid.Draw(0, 0, 0, 64, 32, 32, 32);
                D3D.DrawCall lines = _direct3D.Draws.Single();
                Assert.Equal(D3D.PrimitiveType.LineList, lines.PrimitiveType);
                D3D.CustomVertex.PositionColored[] ends = (D3D.CustomVertex.PositionColored[])lines.Vertices;
                // Rows at y 0 and 32, then columns at x 0, 32 and 64.
                Assert.Equal(new[] { 0f, 32f, 0f, 32f, 64f }, Enumerable.Range(0, 5).Select(i => i < 2 ? ends[i * 2].Y : ends[i * 2].X));
                // ends[1] is the end of the first row line, at x 64, and ends[9] is the end of the
                // last column line, at y 32.
                Assert.Equal(new[] { 64f, 32f }, new[] { ends[1].X, ends[9].Y });

                // A 4096 px grid of 32 px cells has 129 lines each way.
                grid.Draw(0, 0, 0, 4096, 4096, 32, 32);
                // 4096 / 32 = 128 cells need 129 lines each way, and a line list counts one
                // primitive per line, so 2 x 129 = 258.
                Assert.Equal(258, _direct3D.Draws[1].PrimitiveCount);
                _device.EndRender();
            }
        }

        [Fact]
        public void TheClipRegionSetsTheScissorTestAndRectangle()
        {
            _device.StartRender();
            _device.ClipRegion.ClipEnabled = true;
            Assert.True(_direct3D.RenderState.ScissorTestEnable);

            // The world's origin is the window's centre (128, 64).
            _device.ClipRegion.ClipArea = new RectangleF(32, 16, 64, 32);
            // The area's left 128 + 32 = 160 and top 64 + 16 = 80, with its size added, give right
            // 224 and bottom 112.
            Assert.Equal(Rectangle.FromLTRB(160, 80, 224, 112), _direct3D.ScissorRectangle);

            _device.ClipRegion.ClipEnabled = false;
            Assert.False(_direct3D.RenderState.ScissorTestEnable);
            _device.EndRender();
        }
    }
}
