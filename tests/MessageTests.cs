/*
 * Checks message lookup: the song name is message 19002, lyric messages exist only between
 * loadLyricsMsg and clearLyricsMsg, and an unknown id gives an empty string.
 */
using Xunit;

public class MessageTests
{
	[Fact]
	public void SongNameComesFromTheTable()
	{
		Scene.Boot();
		Assert.Equal(MessageResource.Instance.getMessage(19002), Music.getMusicName(eMusic.Sound002));
		Assert.NotEmpty(Music.getMusicName(eMusic.Sound002));
	}

	[Fact]
	public void LyricMessagesLastUntilCleared()
	{
		Scene.Boot();
		MessageResource messages = MessageResource.Instance;
		// Lyric messages are not loaded at boot.
		Assert.Empty(messages.getMessage(10001));

		messages.loadLyricsMsg("sound001");
		Assert.NotEmpty(messages.getMessage(10001));

		messages.clearLyricsMsg();
		Assert.Empty(messages.getMessage(10001));
	}

	[Fact]
	public void UnknownIdAnswersEmpty()
	{
		Scene.Boot();
		Assert.Equal(string.Empty, MessageResource.Instance.getMessage(99999));
	}
}
