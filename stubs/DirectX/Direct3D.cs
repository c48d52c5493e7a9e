// Stand-in for Managed DirectX's Microsoft.DirectX.Direct3D (a Windows renderer that can't be had
// here), with just the members that GFX.D3D calls. It draws nothing: it keeps the render states,
// transforms, buffer contents, bound textures and scissor rectangle it is handed, and records each
// draw of the current scene in Draws, so what GFX.D3D computes can be read back. Clear fills the
// window with the colour, textures take their size from the file, and text is measured with
// System.Drawing. A test may set Lost to make the device lost; a texture notes that it was disposed.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Microsoft.DirectX.Direct3D
{
    public enum DeviceType { Hardware = 1 }
    [Flags] public enum CreateFlags { SoftwareVertexProcessing = 0x20, HardwareVertexProcessing = 0x40, MixedVertexProcessing = 0x80 }
    public enum Format { Unknown = 0, X8R8G8B8 = 22 }
    public enum DepthFormat { D16 = 80 }
    [Flags] public enum Usage { None = 0, DepthStencil = 2, WriteOnly = 8, Dynamic = 0x200 }
    public enum ResourceType { Surface = 1 }
    public enum SwapEffect { Discard = 1 }
    public enum PresentInterval { One = 1 }
    public enum MultiSampleType { None = 0 }
    [Flags] public enum ClearFlags { Target = 1, ZBuffer = 2 }
    public enum Cull { None = 1 }
    public enum Compare { GreaterEqual = 7 }
    public enum Blend { SourceAlpha = 5, InvSourceAlpha = 6 }
    [Flags] public enum LockFlags { None = 0, Discard = 0x2000 }
    public enum Pool { Default = 0, Managed = 1 }
    public enum PrimitiveType { LineList = 2, TriangleList = 4 }
    [Flags] public enum VertexFormats { Position = 2, Diffuse = 0x40, Texture1 = 0x100 }
    public enum Filter { None = 1 }
    [Flags] public enum SpriteFlags { DoNotSaveState = 1, DoNotModifyRenderState = 4, ObjectSpace = 8 }
    public enum FontWeight { Regular = 400, Bold = 700 }
    public enum CharacterSet { Default = 1 }
    public enum Precision { Default = 0 }
    public enum FontQuality { Default = 0 }
    public enum PitchAndFamily { FamilyDoNotCare = 0 }
    [Flags] public enum DrawTextFormat { None = 0, NoClip = 0x100 }

    public class DeviceLostException : DirectXException { public DeviceLostException() : base("Device lost.") { } }
    public class DeviceNotResetException : DirectXException { public DeviceNotResetException() : base("Device not reset.") { } }

    public struct DisplayMode { public Format Format; }
    public class AdapterInformation { public DisplayMode CurrentDisplayMode = new DisplayMode { Format = Format.X8R8G8B8 }; }
    public struct Capabilities { }

    public static class Manager
    {
        public static AdapterInformation[] Adapters = { new AdapterInformation() };

        /// <summary>
        /// Always true in this stub for any format, unlike Managed DirectX, which asks the adapter
        /// whether the format is supported.
        /// </summary>
        public static bool CheckDeviceFormat(int adapter, DeviceType deviceType, Format adapterFormat, Usage usage, ResourceType resourceType, DepthFormat checkFormat) { return true; }

        public static Capabilities GetDeviceCaps(int adapter, DeviceType deviceType) { return new Capabilities(); }
    }

    public class PresentParameters
    {
        public bool Windowed, EnableAutoDepthStencil;
        public SwapEffect SwapEffect;
        public PresentInterval PresentationInterval;
        public DepthFormat AutoDepthStencilFormat;
        public MultiSampleType MultiSample;
        public int MultiSampleQuality;
        public Format BackBufferFormat;
    }

    public class DeviceCreationParameters { public Control FocusWindow; }

    public class Transforms
    {
        public Matrix World = Matrix.Identity, View = Matrix.Identity, Projection = Matrix.Identity;
    }

    public class RenderStates
    {
        public Cull CullMode;
        public bool Lighting, ZBufferEnable, AlphaTestEnable, ScissorTestEnable, AlphaBlendEnable;
        public Compare AlphaFunction;
        public int ReferenceAlpha;
        public Blend SourceBlend, DestinationBlend;
    }

    /// <summary>One recorded draw: its vertices (a copy), texture and world transform, or a line of text.</summary>
    public class DrawCall
    {
        public PrimitiveType PrimitiveType;
        public int PrimitiveCount;
        public Array Vertices;
        public Texture Texture;
        public Matrix World;
        public string Text;
        public Rectangle TextRectangle;
    }

    public class Device : IDisposable
    {
        public DeviceCreationParameters CreationParameters = new DeviceCreationParameters();
        public Transforms Transform = new Transforms();
        public RenderStates RenderState = new RenderStates();
        public Rectangle ScissorRectangle;
        public VertexFormats VertexFormat;
        public IndexBuffer Indices;
        public VertexBuffer StreamSource;
        public Texture[] Textures = new Texture[8];
        /// <summary>The draws since the last BeginScene.</summary>
        public List<DrawCall> Draws = new List<DrawCall>();
        public bool InScene;
        /// <summary>Set by a test to lose the device: TestCooperativeLevel and Present then throw.</summary>
        public bool Lost;

        public event EventHandler DeviceReset, DeviceLost;
        public event CancelEventHandler DeviceResizing;

        public Device(int adapter, DeviceType deviceType, Control renderWindow, CreateFlags behaviorFlags, params PresentParameters[] presentationParameters)
        {
            CreationParameters.FocusWindow = renderWindow;
        }

        /// <summary>
        /// This stub never throws DeviceNotResetException, which Direct3D reports when a lost
        /// device can be reset.
        /// </summary>
        public void TestCooperativeLevel() { if (Lost) throw new DeviceLostException(); }

        /// <summary>
        /// Ignores its parameters and only raises DeviceReset, whereas Direct3D resets the device
        /// with the new presentation parameters.
        /// </summary>
        public void Reset(params PresentParameters[] presentationParameters)
        {
            if (DeviceReset != null)
                DeviceReset(this, EventArgs.Empty);
        }

        public void BeginScene()
        {
            Draws.Clear();
            InScene = true;
        }

        public void EndScene() { InScene = false; }

        /// <summary>
        /// Shows nothing: unlike Direct3D, no back buffer is presented to the window.
        /// </summary>
        public void Present() { if (Lost) throw new DeviceLostException(); }

        public void Clear(ClearFlags flags, Color color, float zdepth, int stencil)
        {
            Control window = CreationParameters.FocusWindow;
            if ((flags & ClearFlags.Target) != 0 && window.IsHandleCreated)
            {
                using (Graphics g = window.CreateGraphics())
                    g.Clear(color);
            }
        }

        public void SetTexture(int stage, Texture texture) { Textures[stage] = texture; }

        public void SetStreamSource(int streamNumber, VertexBuffer streamData, int offsetInBytes) { StreamSource = streamData; }

        public void DrawUserPrimitives(PrimitiveType primitiveType, int primitiveCount, object vertexStreamZeroData)
        {
            Array data = (Array)vertexStreamZeroData;
            int count = primitiveType == PrimitiveType.LineList ? primitiveCount * 2 : primitiveCount * 3;
            _record(primitiveType, primitiveCount, data, 0, count);
        }

        public void DrawIndexedPrimitives(PrimitiveType primitiveType, int baseVertex, int minVertexIndex, int numVertices, int startIndex, int primCount)
        {
            // Ignores the index buffer and startIndex, copying numVertices vertices from
            // baseVertex + minVertexIndex, whereas Direct3D draws the vertices that the indices
            // select.
            _record(primitiveType, primCount, StreamSource.Data, baseVertex + minVertexIndex, numVertices);
        }

        internal void RecordText(string text, Rectangle rect)
        {
            Draws.Add(new DrawCall { Text = text, TextRectangle = rect, World = Transform.World });
        }

        private void _record(PrimitiveType primitiveType, int primitiveCount, Array data, int first, int count)
        {
            Array vertices = Array.CreateInstance(data.GetType().GetElementType(), count);
            Array.Copy(data, first, vertices, 0, count);
            Draws.Add(new DrawCall { PrimitiveType = primitiveType, PrimitiveCount = primitiveCount, Vertices = vertices, Texture = Textures[0], World = Transform.World });
        }

        public void Dispose() { }
    }

    public class VertexBuffer : IDisposable
    {
        public Array Data;
        public event EventHandler Created;

        public VertexBuffer(Type typeVertexType, int numVerts, Device device, Usage usage, VertexFormats vertexFormat, Pool pool)
        {
            Data = Array.CreateInstance(typeVertexType, numVerts);
        }

        /// <summary>
        /// Treats lockAtOffset as an element index, whereas Managed DirectX gives a vertex buffer's
        /// offset in bytes.
        /// </summary>
        public void SetData(object data, int lockAtOffset, LockFlags flags) { Array.Copy((Array)data, 0, Data, lockAtOffset, ((Array)data).Length); }

        public void Dispose() { }
    }

    public class IndexBuffer : IDisposable
    {
        public Array Data;

        public IndexBuffer(Type typeIndexType, int numberIndices, Device device, Usage usage, Pool pool)
        {
            Data = Array.CreateInstance(typeIndexType, numberIndices);
        }

        public void SetData(object data, int lockAtOffset, LockFlags flags) { Array.Copy((Array)data, 0, Data, lockAtOffset, ((Array)data).Length); }

        public void Dispose() { }
    }

    public static class CustomVertex
    {
        public struct PositionColored
        {
            public const VertexFormats Format = VertexFormats.Position | VertexFormats.Diffuse;
            public float X, Y, Z;
            public int Color;

            public PositionColored(float x, float y, float z, int color) { X = x; Y = y; Z = z; Color = color; }
        }

        public struct PositionTextured
        {
            public const VertexFormats Format = VertexFormats.Position | VertexFormats.Texture1;
            public float X, Y, Z, Tu, Tv;

            public PositionTextured(float x, float y, float z, float u, float v) { X = x; Y = y; Z = z; Tu = u; Tv = v; }
        }
    }

    public struct SurfaceDescription { public int Width, Height; }

    public class Surface : IDisposable
    {
        public SurfaceDescription Description;

        public void Dispose() { }
    }

    public class Texture : IDisposable
    {
        public string Filename;
        internal SurfaceDescription Description;
        public bool Disposed;

        public Surface GetSurfaceLevel(int level) { return new Surface { Description = Description }; }

        public void Dispose() { Disposed = true; }
    }

    public static class TextureLoader
    {
        /// <summary>Takes the size from the file: a .dds from its header (height at byte 12, width at 16), any other image through System.Drawing.</summary>
        public static Texture FromFile(Device device, string srcFile, int width, int height, int mipLevels, Usage usage, Format format, Pool pool, Filter filter, Filter mipFilter, int colorKey)
        {
            Texture texture = new Texture { Filename = srcFile };
            byte[] header = new byte[20];
            using (FileStream file = File.OpenRead(srcFile))
                file.Read(header, 0, header.Length);
            if (header[0] == 'D' && header[1] == 'D' && header[2] == 'S' && header[3] == ' ')
            {
                texture.Description.Height = BitConverter.ToInt32(header, 12);
                texture.Description.Width = BitConverter.ToInt32(header, 16);
            }
            else
            {
                using (Image image = Image.FromFile(srcFile))
                {
                    texture.Description.Width = image.Width;
                    texture.Description.Height = image.Height;
                }
            }
            return texture;
        }
    }

    public class Sprite : IDisposable
    {
        public Matrix Transform = Matrix.Identity;

        public Sprite(Device device) { }

        /// <summary>
        /// Begin and End do nothing here, whereas Direct3D sets up and restores render state for
        /// sprite drawing.
        /// </summary>
        public void Begin(SpriteFlags flags) { }

        public void End() { }

        public void Dispose() { }
    }

    public class Font : IDisposable
    {
        private Device _device;
        private System.Drawing.Font _font;

        public Font(Device device, int height, int width, FontWeight weight, int miplevels, bool italic, CharacterSet charset, Precision outputPrecision, FontQuality quality, PitchAndFamily pitchFamily, string faceName)
        {
            _device = device;
            _font = new System.Drawing.Font(faceName, height, weight == FontWeight.Bold ? FontStyle.Bold : FontStyle.Regular, GraphicsUnit.Pixel);
        }

        public int DrawText(Sprite sprite, string text, Rectangle rect, DrawTextFormat format, Color color)
        {
            _device.RecordText(text, rect);
            // Always returns the rectangle's height, whereas Direct3D returns the height of the
            // text actually drawn.
            return rect.Height;
        }

        public Rectangle MeasureString(Sprite sprite, string text, DrawTextFormat format, Color color)
        {
            using (Bitmap bitmap = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                SizeF size = g.MeasureString(text, _font);
                return new Rectangle(0, 0, (int)Math.Ceiling(size.Width), (int)Math.Ceiling(size.Height));
            }
        }

        public void Dispose() { _font.Dispose(); }
    }
}
