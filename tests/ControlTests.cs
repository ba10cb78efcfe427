/*
 * Drives touch and mouse input through the frame loop and checks how controls claim it: a held
 * speed-up button raises the rider's private SpeedUp to its cap and lets it fall back to 1, the
 * comparer orders controls, the higher-priority match keeps a finger, and the example control
 * draws in place. Each test builds objects with Make, steps frames with Run, then reads public
 * state, GUI.drawn or private fields through the Level helpers. Touch replaces Input.touches
 * whole, so each call leaves exactly one touch for the next frame.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ControlTests : Level
{
    /// <summary>
    /// OnButton is a screen point expected to hit the speed-up button; OffButton is expected to hit
    /// neither button in the finger test.
    /// </summary>
    static readonly Vector2 OnButton = new Vector2(680, 52), OffButton = new Vector2(500, 100);

    static void Touch(int finger, Vector2 position, TouchPhase phase)
    {
        // Replacing the array means an earlier finger disappears on the next frame rather than
        // piling up.
        Input.touches = new[] { new Touch { fingerId = finger, position = position, phase = phase } };
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void HoldingTheSpeedUpButtonRaisesSpeedUpToItsCapAndReleasingLowersIt(bool mouse)
    {
        Make<TouchController>();
        PlayerMove rider = Rider();
        SmartButton button = Make<SmartButton>("Button");
        button.buttonTexture = new Texture2D(1, 1);
        button.gameObject.AddComponent<SpeedUpButton>().Player = rider.transform;
        // One frame with no input runs first, so the press starts from the button's idle state.
        Run(1);

        if (mouse)
        {
            Input.mousePosition = new Vector3(OnButton.x, OnButton.y, 0);
            Input.mouseHeld = true;
        }
        else
        {
            // A touch goes through Began for one frame before Stationary frames keep it held.
            Touch(1, OnButton, TouchPhase.Began);
            Run(1);
            Touch(1, OnButton, TouchPhase.Stationary);
        }
        // Fifty held frames are expected to reach MaxSpeedUp, with the button's own texture drawn
        // at (620, 384).
        Run(50);
        Assert.Equal(rider.MaxSpeedUp, Private(rider, "SpeedUp"));
        Assert.Contains(GUI.drawn, d => d.texture == button.buttonTexture && d.rect.x == 620 && d.rect.y == 384);

        // Both release paths run whichever input was used: the mouse flag is cleared and an Ended
        // touch is posted before touches are emptied.
        Input.mouseHeld = false;
        Touch(1, OnButton, TouchPhase.Ended);
        Run(1);
        Input.touches = new Touch[0];
        // Ten frames after release, SpeedUp is expected back at 1 and the button Out.
        Run(10);
        Assert.Equal(1f, Private(rider, "SpeedUp"));
        Assert.Equal(SmartButton.ButtonState.Out, button.buttonState);
    }

    [Fact]
    public void ComparerPutsControlsBeforeWorldAndHigherPriorityFirst()
    {
        // Fields left unset are expected to default to the control state and low priority, so
        // controlLow differs from the others only by default values.
        Control worldHigh = Make<Control>(), controlLow = Make<Control>(), controlHigh = Make<Control>(), worldLow = Make<Control>();
        worldHigh.state = Control.ControlState.World;
        worldHigh.priority = Control.Priority.High;
        worldLow.state = Control.ControlState.World;
        controlHigh.priority = Control.Priority.High;
        List<Control> controls = new List<Control> { worldLow, worldHigh, controlLow, controlHigh };

        controls.Sort(new Control.ControlComparer());

        // Every control-state entry comes before any world-state one, and High before Low inside
        // each group.
        Assert.Equal(new[] { controlHigh, controlLow, worldHigh, worldLow }, controls);
    }

    [Fact]
    public void FirstMatchingControlTakesTheFingerUntilItEnds()
    {
        Make<TouchController>();
        SmartButton low = Make<SmartButton>(), high = Make<SmartButton>();
        // Both buttons share one rect, so the touch at (50, 400) is expected to hit both and only
        // priority decides which takes it.
        low.ControlRect = high.ControlRect = new Rect(0, 0, 200, 200);
        high.priority = Control.Priority.High;
        Run(1);

        // Finger 3 begins outside the shared rect, so neither button should gain touches.
        Touch(3, OffButton, TouchPhase.Began);
        Run(1);
        Assert.False(low.hasTouches || high.hasTouches);

        Touch(1, new Vector2(50, 400), TouchPhase.Began);
        Run(1);
        Touch(1, new Vector2(50, 400), TouchPhase.Stationary);
        Run(1);
        Assert.True(high.hasTouches);
        Assert.False(low.hasTouches);

        // After Ended, a later Stationary with the same finger id is expected not to reclaim the
        // finger, since no new Began arrives.
        Touch(1, new Vector2(50, 400), TouchPhase.Ended);
        Run(1);
        Touch(1, new Vector2(50, 400), TouchPhase.Stationary);
        Run(1);
        Assert.False(high.hasTouches);
    }

    [Fact]
    public void ControlExampleDrawsItsTextureNearTheBottomRightCorner()
    {
        ControlExample example = Make<ControlExample>();
        example.ButtonTexture = new Texture2D(100, 50);
        Run(1);

        // A 100x50 texture at (680, 415) ends 20 pixels from the right and 15 from the bottom of
        // the 800x480 screen.
        Rect drawn = GUI.drawn[0].rect;
        Assert.Equal((680f, 415f, 100f, 50f), (drawn.x, drawn.y, drawn.width, drawn.height));
    }
}
