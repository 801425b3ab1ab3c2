/*
 * Checks that the intro movie is put on the RawImage and its sound is played, and that once the
 * two-second movie has run out the game pauses and MainMenu loads exactly once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class IntroMovieTests : GameTest
{
    [Fact]
    public void WhenTheMovieEndsTheMenuLoadsOnce()
    {
        int loads = 0;
        SceneManager.sceneLoaded += (scene, mode) => loads++;
        var movie = new MovieTexture { duration = 2, audioClip = new AudioClip("intro") };
        var video = Make("Video", typeof(RawImage), typeof(PlayVideo)).GetComponent<PlayVideo>();
        video.movie = movie;
        video.LoadinNewLvl = Hidden("Loading");

        Engine.Run(1.5f);
        Assert.Same(movie, video.GetComponent<RawImage>().texture);
        Assert.Equal("intro", video.GetComponent<AudioSource>().played[0].name);
        Assert.False(video.LoadinNewLvl.activeSelf);

        // 1.5 + 0.6 = 2.1 s passes the 2 s duration; the further second after it must bring no
        // second load.
        Engine.Run(0.6f);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Engine.Run(1);
        Assert.Equal(1, loads);
    }
}
