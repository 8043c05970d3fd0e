using System.Linq;
using Xunit;
using static Play;

// The drag-to-orbit control on the main menu's showcase model.
public class TouchGestureTests
{
    [Fact]
    public void DraggingTurnsTheModelWithinThePitchLimitsAndItCoastsAfterRelease()
    {
        string o = Run("pointer down 100 100/pointer move 150 120/show showcase/pointer move 150 600/show showcase/pointer down 150 300/"
            + "show showcase/pointer move 150 -500/show showcase/pointer move 140 -500/pointer up 140 -500/show showcase/"
            + "wait 1/show showcase/wait 1.1/show showcase/wait 1/show showcase/");
        float[][] turn = Shown(o, "showcase").Select(s => Vector(s, "euler")).ToArray();
        Assert.Equal(new[] { 358f, 5, 0 }, turn[0]);
        Assert.Equal(350, turn[1][0]);
        // A second pointer-down does not restart the drag: its jump turns the model on from where it was.
        Assert.Equal(new[] { 20f, 5, 0 }, turn[2]);
        Assert.Equal(70, turn[3][0]);
        Assert.All(turn, t => Assert.Equal(0, t[2]));
        Assert.All(turn.Skip(4), t => Assert.InRange(t[0], 69f, 70f));
        Assert.NotEqual(turn[4][1], turn[5][1]);
        Assert.NotEqual(turn[5][1], turn[6][1]);
        Assert.Equal(turn[6], turn[7]);
    }
}
