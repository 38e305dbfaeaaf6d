/*
 * Runs a frame-paced game loop inside a resizable window and paints through a Peldaria renderer.
 * Run pushes a new list of paint callbacks for a scene, and RunCascade adds a scene's Paint to the
 * current top list, so it is drawn over the scenes already there. Each scene goes through optional
 * Begin, then runMain, then optional End. runMain polls Environment.TickCount, advances logic one
 * frame at a time, skips painting when it falls behind, and counts paints per second. Resize
 * events switch painting off and control when the renderer and input are reset.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using Microsoft.DirectX.Direct3D;

namespace Alnodor
{
  public class Form : System.Windows.Forms.Form
  {

    /// <summary>
    /// Number of paints in the last completed one-second window, refreshed by runMain.
    /// </summary>
    public int Fps { get { return fpsNow; } }
    public int Frames { get { return paintFrames; } }

    public Peldaria Peldaria { get { return peldaria; } }
    public Input Input { get { return input; } }

    public Form(InitResource init, FreeResource free, Size client, Size vramsize)
    {
      // The border size is measured before ClientSize is changed, so MinimumSize below keeps a
      // client area of at least 64x64.
      int widthBorder, heightBorder;
      {
        Size wholeSize = this.Size;
        widthBorder = wholeSize.Width - this.ClientSize.Width;
        heightBorder = wholeSize.Height - this.ClientSize.Height;
      }
      this.SuspendLayout();
      this.Text = "Alnodor.Form Program";
      this.BackColor = Color.Black;
      this.AllowDrop = false;
      this.ShowInTaskbar = true;
      this.ResizeRedraw = true;
      this.MaximizeBox = true;
      this.MinimizeBox = true;
      this.Opacity = 100;
      this.ClientSize = client;
      this.FormBorderStyle = FormBorderStyle.Sizable;
      // The client size is set again after the border style change so the requested client area
      // holds under the final border.
      this.ClientSize = client;
      this.MinimumSize = new Size(64 + widthBorder, 64 + heightBorder);
      this.ResumeLayout();

      this.peldaria = new Peldaria(this, vramsize, init, free);
      this.input = new Input();
      this.Mouse = new Mouse(this);

      this.KeyDown += new KeyEventHandler(onKeyDown);
      this.ResizeBegin += new EventHandler(onResizeBegin);
      this.ResizeEnd += new EventHandler(onResizeEnd);
      this.SizeChanged += new EventHandler(onSizeChanged);
      this.ClientSizeChanged += new EventHandler(onClientSizeChanged);
    }
    /// <summary>
    /// Discards all input state, recreates the renderer's resources and counts the reset in
    /// ResizeCount.
    /// </summary>
    void Reset()
    {
      this.ResizeCount++;
      this.input = new Input();
      this.peldaria.Reset();
    }

    void onClientSizeChanged(object sender, EventArgs e)
    {
      // Client size changes during a drag are ignored; other changes, such as maximize or restore,
      // reset at once.
      if(resizing==false)
        Reset();
    }

    void onKeyDown(object sender, KeyEventArgs e)
    {
      switch (e.KeyCode)
      {
      case Keys.Escape:
        this.Close();
        break;
      case Keys.F2:
        this.peldaria.ChangeScreen();
        break;
      case Keys.F4:
        this.peldaria.Clear(Color.Black);
        break;
      case Keys.F3:
        break;
      default:break;
      }

    }

    void onResizeBegin(object sender, EventArgs e)
    {
      // While gameSlept is set, scene logic keeps running but runMain skips painting.
      this.gameSlept = true;
      this.resizing = true;
    }
    void onResizeEnd(object sender, EventArgs e)
    {
      this.gameSlept = false;
      this.resizing = false;
    }
    void onSizeChanged(object sender, EventArgs e)
    {

    }


    /// <summary>
    /// Stack of paint sets: Run pushes one per scene and RunCascade appends to the top one, and
    /// Paint draws only the top set.
    /// </summary>
    List<List<PaintProc>> painters = new List<List<PaintProc>>();


    /// <summary>
    /// Requires an active Run, because with an empty stack the index is -1 and throws; Remove finds
    /// the new delegate by its target and method.
    /// </summary>
    public void RunCascade(IScene scene)
    {
      var paintset = this.painters[this.painters.Count - 1];
      paintset.Add(scene.Paint);
      run(scene);
      paintset.Remove(scene.Paint);
    }
    public void Run(IScene scene)
    {
      List<PaintProc> a = new List<PaintProc>();
      a.Add(scene.Paint);
      painters.Add(a);
      run(scene);
      painters.Remove(a);
    }
    /// <summary>
    /// True when the scene's Paint is the last callback in the top set, that is, the scene drawn
    /// last. Delegate equality compares target and method.
    /// </summary>
    public Boolean RootScene(object scene)
    {
      var rootPainter = new PaintProc(((IScene)scene).Paint);
      var topscenepainter = painters[painters.Count-1];
      return topscenepainter[topscenepainter.Count - 1].Equals(rootPainter);
    }
    void run(object scene)
    {
      // A scene that does not implement ISceneExBegin gets an InvalidCastException that is
      // swallowed. An exception thrown by Begin itself is rethrown because the filter fails.
      try
      {
        ((ISceneExBegin)scene).Begin();
      }
      catch (InvalidCastException) when (!(scene is ISceneExBegin))
      {
      }
      catch { throw; }
      runMain((IScene)scene);
      try
      {
        ((ISceneExEnd)scene).End();
      }
      catch (InvalidCastException) when (!(scene is ISceneExEnd))
      {
      }
      catch { throw; }
    }
    void runMain(IScene scene)
    {
      // On the first run waitTicks is still 0, so the first frame runs at once.
      this.nextTicks = Environment.TickCount + this.waitTicks;

      while (this.Created)
      {
        // At 60 fps this gives about 16.67 ms per frame.
        this.waitTicks = 1000.0 / currentFps;
        double now = Environment.TickCount;
        if (now < this.nextTicks)
        {
          Thread.Sleep(1);
        }
        else
        {
          input.Update();
          // Scene logic runs only while the window has focus, and User returning false ends the
          // scene.
          if (this.Focused)
          {
            this.userFrames++;
            if (scene.User() == false)
              break;
            if (this.Created == false)
              return;
          }
          // Painting is skipped when the loop is more than one frame late. For example, with
          // nextTicks 1000 and now 1040, two logic steps move nextTicks to 1033.33, and then 1040
          // < 1050 allows a paint.
          if (now < this.nextTicks + waitTicks)
          {
            if ((this.WindowState != FormWindowState.Minimized) && (this.gameSlept == false))
            {
              int paintTimeBegin = Environment.TickCount;

              this.fpsCount++;
              this.paintFrames++;
              this.Paint();

              this.paintTimeCount += Environment.TickCount - paintTimeBegin;
            }

            // prevUpdateTime starts at 0, so the first check fires at once. After that, paints and
            // paint milliseconds are totalled per second.
            if (Environment.TickCount >= this.prevUpdateTime + 1000)
            {
              this.prevUpdateTime = Environment.TickCount;
              this.fpsNow = this.fpsCount;
              this.fpsCount = 0;

              this.paintTime = this.paintTimeCount;
              this.paintTimeCount = 0;
            }
          }
          this.nextTicks += this.waitTicks;
        }
        // The loop runs on the UI thread, so it must pump window messages itself.
        Application.DoEvents();
      }
    }

    public static int DebugWidth = 0;
    public static int DebugHeight = 0;
    public static Color DebugBackground = SystemColors.Control;
    public static Color DebugBorder = SystemColors.ButtonShadow;

    public void Paint()
    {
      this.peldaria.Begin();
      this.peldaria.Clear(Color.Black);
      foreach(var p in painters[painters.Count-1])
      {
        p();
      }
      if (this.CommonPaint != null)
        this.CommonPaint();

      if (DebugHeight > 0)
      {
        // For example, with DebugHeight 20 there is a one-pixel border row at Height and 19 filled
        // rows below it.
        this.peldaria.DrawBoxFill(0, peldaria.Height + 1, peldaria.Width, DebugHeight - 1, Form.DebugBackground);
        this.peldaria.DrawBoxFill(0, peldaria.Height, peldaria.Width, 1, Form.DebugBorder);

        if (this.DebugPaint != null)
          this.DebugPaint();
      }
      this.peldaria.End();
    }


    private int _0to255(int v)
    {
      if (v < 0)
        v = 0;
      if (v > 255)
        v = 255;
      return v;
    }
    public int Alpha
    {
      set
      {
        // The value is stored inverted: Alpha 200 gives backgroundAlpha 55, and out-of-range input
        // is clamped first, so -10 gives 255.
        this.backgroundAlpha = 255 - _0to255(value);
      }
      get
      {
        return 255 - this.backgroundAlpha;
      }
    }
    public int BackgroundAlpha
    {
      set
      {
        this.backgroundAlpha = _0to255(value);
      }
      get
      {
        return this.backgroundAlpha;
      }
    }
    public Color BackgroundColor
    {
      set
      {
        this.backgroundColor = value;
      }
      get
      {
        return backgroundColor;
      }
    }
    /// <summary>
    /// Renders one frame into the offscreen surface over an opaque background, then restores the
    /// primary surface and the previous Alpha.
    /// </summary>
    public void ScreenShot(Surface offscreen)
    {
      int oldAlpha = this.Alpha;
      this.Alpha = 255;
      this.peldaria.SetPrimarySurface(offscreen);
      this.peldaria.Clear(Color.FromArgb(255, this.backgroundColor));
      this.Paint();
      this.peldaria.RestorePrimarySurface();
      this.Alpha = oldAlpha;
    }

    public int ResizeCount;


    Peldaria peldaria;
    Input input;

    int userFrames;
    int paintFrames;
    int fpsCount, fpsNow;
    int paintTimeCount, paintTime;
    int prevUpdateTime;
    double currentFps = 60.0;
    double nextTicks, waitTicks;

    bool gameSlept;

    public PaintProc CommonPaint;
    public PaintProc DebugPaint;

    public Mouse Mouse;

    bool resizing;

    int backgroundAlpha;
    Color backgroundColor;
  }
}
