using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts keep their scores in statics, and the engine's stand-in is one static loop.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>Loads the example's scene with these scores and runs its first frame.</summary>
    static void Load(string scene, int player = 0, int ai = 0)
    {
        // Registering again only overwrites the same three dictionary entries, so calling it on
        // every load does no harm.
        Program.Register();
        (Init.score_player, Init.score_AI, Engine.quit) = (player, ai, false);
        Engine.Load(scene);
        Program.Run(1);
    }

    /// <summary>
    /// Find gives null for a missing name, so the test then fails with a NullReferenceException.
    /// </summary>
    static Transform At(string name) => GameObject.Find(name).transform;

    /// <summary>
    /// Program.Click returns false when there is no such object or it has no Button, so a wrong
    /// name fails here.
    /// </summary>
    static void Click(string name) => Assert.True(Program.Click(name));

    [Fact]
    public void MenuSetsTheScreenPlaysAndQuits()
    {
        // Zeroing the screen first means the values checked next can only come from the menu's
        // first frame.
        Screen.SetResolution(0, 0, false);
        Load("MainMenu");
        Assert.Equal((1024, 768, true), (Screen.width, Screen.height, Screen.fullScreen));
        // The click runs a frame that sets the next scene. Run then runs one more frame, the new
        // scene's first.
        Click("PlayButton");
        Assert.Equal("PongScene", Engine.scene);
        Load("MainMenu");
        Click("QuitButton");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void PlayerPaddleMovesWithKeysInsideItsBounds()
    {
        Load("PongScene");
        // Transform is a class, so this reference shows the paddle's later positions without
        // another lookup.
        var paddle = At("PongLeft");
        Program.Run(60, KeyCode.W);
        // The left paddle is 3 high, so adding 1.5 gives its top edge, which should stop near 27.
        // Subtracting 1.5 below gives the bottom edge, near 13.
        Assert.InRange(paddle.position.y + 1.5f, 27, 27.2f);
        Program.Run(100, KeyCode.S);
        Assert.InRange(paddle.position.y - 1.5f, 12.8f, 13);
        Program.Run(10, KeyCode.A);
        Assert.Equal(-8, paddle.position.x);
        // At a score of 0, A left x at -8. After the player reaches 21, the same key is expected
        // to move the paddle sideways. The ±0.25 is half its width of 0.5.
        Init.score_player = 21;
        Program.Run(10, KeyCode.A);
        Assert.InRange(paddle.position.x - 0.25f, -9.2f, -9);
        Program.Run(50, KeyCode.D);
        Assert.InRange(paddle.position.x + 0.25f, -1, -0.8f);
        Program.Run(1, KeyCode.Escape);
        Assert.True(Engine.quit);
    }

    [Fact]
    public void BallScoresServesBouncesOffPaddlesAndWalls()
    {
        Load("PongScene");
        var ball = At("Ball");
        // Placing the ball beyond a paddle's x of ±8 should give a point and a serve near (0, 20).
        ball.position = new Vector3(9.5f, 26, 0);
        Program.Run(1);
        Assert.Equal((1, 0), (Init.score_player, Init.score_AI));
        Assert.True(Math.Abs(ball.position.x) < 0.25f && Math.Abs(ball.position.y - 20) < 0.25f);
        ball.position = new Vector3(-9.5f, 20, 0);
        Program.Run(1);
        Assert.Equal((1, 1), (Init.score_player, Init.score_AI));

        // Put on the AI paddle, it enters it and turns back.
        ball.position = At("PongRight").position;
        Program.Run(1);
        // The ball starts at exactly x = 8, so this offset is the step it took in the first frame.
        // That frame's collision pass runs after Update and raises the trigger. The next step must
        // therefore have the opposite sign.
        var before = ball.position.x - 8;
        Program.Run(1);
        Assert.True(Math.Sign(ball.position.x - 8 - before) == -Math.Sign(before));

        for (var i = 0; i < 500; i++)
        {
            Program.Run(1);
            Assert.InRange(ball.position.y, 12.5f, 27.5f);
        }
    }

    [Fact]
    public void AiPaddleFollowsTheBallPastItsSearchBoundary()
    {
        Load("PongScene");
        var paddle = At("PongRight");
        var ball = At("Ball");
        ball.position = new Vector3(3, 25, 0);
        Program.Run(1);
        // With the ball at x = 3 the AI paddle stays at 20; at x = 6 it rises by 0.2 in one frame.
        Assert.Equal(20, paddle.position.y);
        ball.position = new Vector3(6, 25, 0);
        Program.Run(1);
        Assert.Equal(20.2f, paddle.position.y, 3);

        Init.score_player = 21;
        Program.Run(1);
        ball.position = new Vector3(5, 20, 0);
        Program.Run(1);
        Assert.True(paddle.position.x < 8);
    }

    [Fact]
    public void SecondBallComesAtTwelveIsFollowedAndGoesAtFifteen()
    {
        // A match lost before 15 leaves the next one its second ball.
        Load("PongScene", player: 12);
        Init.score_AI = 35;
        Program.Run(1);
        Load("PongScene", player: 12);
        // Instantiate names the copy with a "(Clone)" suffix.
        var second = At("Ball(Clone)");
        second.position = new Vector3(6, 25, 0);
        At("Ball").position = new Vector3(-5, 20, 0);
        Program.Run(1);
        // The AI rises toward the second ball at (6, 25), not the first at (-5, 20).
        Assert.Equal(20.2f, At("PongRight").position.y, 3);
        Init.score_player = 15;
        Program.Run(1);
        Assert.Null(GameObject.Find("Ball(Clone)"));
    }

    [Fact]
    public void ScoreboardShowsTheScores()
    {
        Load("PongScene", player: 7, ai: 4);
        Assert.Equal("AI: 4", At("ScoreboardAI").GetComponent<Text>().text);
        Assert.Equal("Player: 7", At("ScoreboardPlayer").GetComponent<Text>().text);
    }

    [Theory]
    [InlineData(35, 0, 1)]
    [InlineData(0, 35, 2)]
    public void MatchEndsAtThirtyFive(int player, int ai, int hasWon)
    {
        Load("PongScene", player, ai);
        // Run also runs the first frame of the loaded Winner scene, where the scores are expected
        // back at 0.
        Assert.Equal(("Winner", 0, 0, hasWon), (Engine.scene, Init.score_player, Init.score_AI, Init.hasWon));
    }

    [Fact]
    public void EndScreenShowsTheResultAndGoesHome()
    {
        Init.hasWon = 2;
        Load("Winner");
        var text = At("Result").GetComponent<Text>();
        var tracks = GameObject.Find("MainCamera").GetComponents<AudioSource>();
        // A loss shows red text and mutes the first (win) track while the second plays.
        Assert.Equal(("You Lost!", Color.red, true, false), (text.text, text.color, tracks[0].mute, tracks[1].mute));
        Init.hasWon = 1;
        Load("Winner");
        text = At("Result").GetComponent<Text>();
        tracks = GameObject.Find("MainCamera").GetComponents<AudioSource>();
        Assert.Equal(("You Won!", false, true), (text.text, tracks[0].mute, tracks[1].mute));
        Click("HomeButton");
        Assert.Equal("MainMenu", Engine.scene);
    }

    [Fact]
    public void BackgroundChangesColourAfterPointThreeThenEveryHalfSecond()
    {
        Load("PongScene");
        var camera = At("MainCamera").GetComponent<Camera>();
        // With the load's frame, 15 frames of 0.02 s make about 0.3 s, and the colour is still
        // blue. Two more frames pass that point and it turns black. The next change is expected
        // between 41 and 43 frames in all.
        Program.Run(14);
        Assert.Equal(Color.blue, camera.backgroundColor);
        Program.Run(2);
        Assert.Equal(Color.black, camera.backgroundColor);
        Program.Run(24);
        Assert.Equal(Color.black, camera.backgroundColor);
        Program.Run(2);
        Assert.Equal(Color.cyan, camera.backgroundColor);
    }

    [Theory]
    [InlineData(0, 0, 12)]
    [InlineData(15, 0, 20)]
    [InlineData(15, 20, 12)]
    [InlineData(18, 0, 25)]
    [InlineData(18, 20, 12)]
    [InlineData(21, 30, 15)]
    public void BallSpeedCapFollowsTheScore(int player, int ai, float cap)
    {
        // The player leads at the load, then the AI has its score.
        Load("PongScene", player);
        (Init.score_player, Init.score_AI) = (player, ai);
        Program.Run(1);
        var ball = At("Ball");
        float fastest = 0;
        for (var i = 0; i < 300; i++)
        {
            // Each frame the AI scores and the ball is served again.
            (Init.score_player, Init.score_AI) = (player, ai);
            ball.position = new Vector3(-9.5f, 20, 0);
            Program.Run(1);
            // Each serve puts the ball near x = 0, so |x| after one frame, divided by 0.02 s, is
            // its speed. For a cap of 12 that is at most 0.24 per frame, and the range accepts
            // 10.8 to 12.012.
            fastest = Math.Max(fastest, Math.Abs(ball.position.x) / Time.deltaTime);
        }
        Assert.InRange(fastest, cap * 0.9f, cap * 1.001f);
    }

    [Theory]
    [InlineData(0, 0, 2, 0)]
    [InlineData(9, 10, 2, 0.16f)]
    [InlineData(15, 15, -3, 0.2f)]
    public void AiDifficultyStepsHoldFromTheirScore(int reached, int now, float ballX, float step)
    {
        // The load records the score reached; the score then drops to now. The AI's first-frame
        // rise shows which difficulty step holds. For example, 0.16 per frame is 8 units a second.
        Load("PongScene", reached);
        Init.score_player = now;
        At("Ball").position = new Vector3(ballX, 24, 0);
        Program.Run(1);
        Assert.Equal(step, At("PongRight").position.y - 20, 3);
    }
}
