/*
 * Shows the result of a three-set tournament match and writes that result into the tournament
 * bracket. When the layer is enabled, it marks the winning side from the controller's IsPlayerWin
 * flag. It then fills the three score bars and counts the sets each side won. Those counts are
 * stored in the local player's CSMatchGroup, and after a short wait CSMatchCore.DoGroup advances
 * the bracket before the main menu reloads.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class ScoreBar
{
    public Text playerScoreText;
    public Text competitorScoreText;
}

[Serializable]
public class CSOverInfo
{
    public Image _winTag;
    public Image _winRect;
    public ParticleSystem _particle;
    public Image _headImage;
    public Image[] _cupImage;
}

public class CSGameOverLayer : MonoBehaviour
{
    public ChampionshipsController _controller;
    public Sprite _victorSprite;
    public Sprite _defeatSprite;
    public Sprite _cupSprite;
    public Sprite _headSprite;
    public Sprite[] _scoreSprites;
    public Image _resultTag;

    public Image _playerWin;
    public Image _competitorWin;

    public CSOverInfo _player;
    public CSOverInfo _competitor;
    public ScoreBar[] _scoreBars;

    void OnEnable()
    {
        // Only the winning side's tag and rect are activated and only its particles play; the
        // other side keeps the state set up in the scene.
        if (_controller.IsPlayerWin)
        {
            _resultTag.sprite = _victorSprite;
            _player._winTag.gameObject.SetActive(true);
            _player._winRect.gameObject.SetActive(true);
            _player._particle.Play();
        }
        else
        {
            _resultTag.sprite = _defeatSprite;
            _competitor._winTag.gameObject.SetActive(true);
            _competitor._winRect.gameObject.SetActive(true);
            _competitor._particle.Play();
        }
        // The image is resized to the newly chosen sprite because the victory and defeat sprites
        // can differ in size.
        _resultTag.SetNativeSize();

        int playerWins = 0, competitorWins = 0;
		// The loop assumes exactly three sets, so _scoreSets, _scoreBars and each _cupImage array
		// need at least three entries. A tied set matches neither branch: it gets no cup and
		// counts for nobody.
		for (int index = 0; index < 3; index++ ) 
		{
			int playerScore = _controller._scoreSets[index]._playerScore;
            int competitorScore = _controller._scoreSets[index]._competitorScore;
            _scoreBars[index].playerScoreText.text = playerScore.ToString();
            _scoreBars[index].competitorScoreText.text = competitorScore.ToString();
            if (playerScore > competitorScore)
            {
                _player._cupImage[index].sprite = _cupSprite;
                // The losing side's number is recolored white, and the winner's number keeps its
                // scene color.
                _scoreBars[index].competitorScoreText.color = Color.white;
                playerWins++;
            }
            else if (playerScore < competitorScore)
            {
                _competitor._cupImage[index].sprite = _cupSprite;
                _scoreBars[index].playerScoreText.color = Color.white;
                competitorWins++;
            }
        }

        // playerWins and competitorWins are 0..3, so _scoreSprites needs four entries. For example,
        // sets won 2-1 show sprites 2 and 1.
        _playerWin.sprite = _scoreSprites[playerWins];
        _competitorWin.sprite = _scoreSprites[competitorWins];
        _playerWin.SetNativeSize();
        _competitorWin.SetNativeSize();

        // Scores are stored from the point of view of the group's player1, because
        // DoSemifinalGroup and DoFinalGroup pick winners by comparing score1 with score2. These
        // scores must be written before ReturnMenu calls DoGroup.
        CSMatchGroup myGroup = CSMatchCore.share.MyselfGroup();
        if (myGroup.player1 == CSMatchCore.share.Player)
        {
            myGroup.score1 = playerWins;
            myGroup.score2 = competitorWins;
        }
        else
        {
            myGroup.score1 = competitorWins;
            myGroup.score2 = playerWins;
        }

        StartCoroutine(ReturnMenu());
    }

    IEnumerator ReturnMenu()
    {
        // WaitForSeconds counts scaled time, so multiplying by timeScale makes the wait last about
        // three real seconds at any nonzero time scale.
        yield return new WaitForSeconds(3 * Time.timeScale);
        // DoGroup moves to the next stage using the scores just written and the ones DoAI filled
        // in for the other groups.
        CSMatchCore.share.DoGroup();
        GameSceneManager.share.GotoMainMenuScene(MenuType.CSMath);
    }
}
