/*
 * Runs an eight-player knockout tournament for the local player against seven generated opponents.
 * The stages run NONE, QUARTERFINAL, SEMIFINAL, FINAL and END, and each DoGroup call advances
 * exactly one stage. Start performs the first advance, a random quarterfinal draw. Later calls
 * pair the winners of the previous stage's groups, using scores written by the match result screen
 * for the player's group and by DoAI for all other groups. MyselfGroup, Competitor and the
 * Promoted and ChallengeSuccess flags report the local player's position to the UI.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 分组数据
/// </summary>
public class CSMatchGroup
{
	public PlayerInfo player1;
	public PlayerInfo player2;
	public int score1;
	public int score2;
}

public class CSMatchCore : MonoBehaviour
{
    /// <summary>
    /// This static field is set in Awake, so it points to the most recently awoken instance.
    /// </summary>
    public static CSMatchCore share;
	private	List<PlayerInfo> 	_players;
	private List<CSMatchGroup> 	_quarterfinalGroups;
	private List<CSMatchGroup> 	_semifinalGroups;
    private List<CSMatchGroup> _finalGroups;
    private CSStatus 					_status;
	private bool						_matchSuccess;
	private bool						_isPromoted;
	private bool						_isChallengeSuccess;
	private PlayerInfo					_player;

	// 获得1/4分组列表
	public List<CSMatchGroup> QuarterfinalGroups {
		get { return _quarterfinalGroups; }
	}

	// 获得1/2分组列表
	public List<CSMatchGroup> SemifinalGroups {
		get { return _semifinalGroups; }
	}

    // 获得Final分组列表
    public List<CSMatchGroup> FinalGroups {
        get { return _finalGroups; }
    }

    // 当前赛制阶段
    public CSStatus Status {
		get { return _status; }
	}
	// 匹配成功
	public bool MatchSuccess {
		get { return _matchSuccess; }
	}
	// 晋级
	public bool Promoted {
		get { return _isPromoted; }
	}

	// 获取挑战成功与否
	public bool ChallengeSuccess {
		get { return _isChallengeSuccess; }
	}

	// The END prize has been paid, so showing the bracket again pays nothing.
	public bool PrizePaid { get; set; }

	// 获得玩家
	public PlayerInfo Player {
		get { return _player; }
	}

	// 获得对手
	public PlayerInfo Competitor {
		// Returns the other player in the local player's current group. It is null in NONE and
		// END, and also once the player has been eliminated.
		get {
			CSMatchGroup group = MyselfGroup();
			PlayerInfo competitor = null;
			if (group != null) {
				if (group.player1 != Player) competitor = group.player1;
				else competitor = group.player2;
			}
			return competitor;
		}
	}

	void Awake () {
		share = this;
	}

	void Start () {
		_status = CSStatus.NONE;
		_matchSuccess = false;
		_players = new List<PlayerInfo>();
		_quarterfinalGroups 	= new List<CSMatchGroup>();
        _semifinalGroups	= new List<CSMatchGroup>();
        _finalGroups = new List<CSMatchGroup>();
        _player = GlobalData.share.Player;
		_isPromoted = false;
		_isChallengeSuccess = false;
        // This first advance runs the quarterfinal draw, which also sets MatchSuccess.
        DoGroup();
	}

	// 当前分组推进
	public void DoGroup(){
		switch (_status) {
		default:
			break;
        case CSStatus.NONE:
            DoQuarterfinalGroup();
            break;
		case CSStatus.QUARTERFINAL:
			DoSemifinalGroup();
			break;
		case CSStatus.SEMIFINAL:
			DoFinalGroup();
			break;
        case CSStatus.FINAL:
            GameEnd();
            break;
        }
	}

	/// <summary>
	/// 1/4分组
	/// 分组规则: 随机列表
	/// </summary>
	void DoQuarterfinalGroup(){
		_status = CSStatus.QUARTERFINAL;
        // add local user
        _players.Add (_player);
		// add 7 CPU
		for (int i = 0; i < 7; i++) {
			PlayerInfo player = new PlayerInfo();
			player.id = UnityEngine.Random.Range (2222, 9999).ToString ();
			player.name = "Player"+UnityEngine.Random.Range(111,999).ToString();
			player.force = 100;
			_players.Add (player);
		}
		// do insert
		int placed = 0;
		// The draw uses rejection sampling: it picks a random index from 0 to Count-1, skips any
		// player already placed, and places the next drawn player into the open slot. Eight
		// players therefore fill four groups in draw order.
		while (placed < _players.Count) {
			int index = UnityEngine.Random.Range (0,_players.Count);
			PlayerInfo drawn = _players[index];
            if (IsPlayerInGroup(drawn, _quarterfinalGroups))
            {
				continue;
			}
			AddPlayerToGroup (drawn, _quarterfinalGroups);
			placed ++;
        }
		_matchSuccess = true;
		// Promoted is set true here so that the bracket screen starts the local player's
		// quarterfinal match.
		_isPromoted = true;
    }
	/// <summary>
	/// 1/2分组
	/// 分组规则:赢者列表
	/// </summary>
	void DoSemifinalGroup(){
		_status = CSStatus.SEMIFINAL;
		// Winners are paired in list order: the winners of groups 0 and 1 meet in semifinal 0, and
		// those of groups 2 and 3 meet in semifinal 1. On a tied score player2 advances.
		foreach (CSMatchGroup g in _quarterfinalGroups) {
			PlayerInfo winner = null;
			if (g.score1 > g.score2) {
				winner = g.player1;
			} else {
				winner = g.player2;
			}
			AddPlayerToGroup (winner, _semifinalGroups);
		}
		// Promoted is false once the local player has been knocked out, and the bracket screen
		// then stops offering a match.
		_isPromoted = IsPlayerInGroup (Player, _semifinalGroups);
	}

	/// <summary>
	/// Final分组
	/// 分组规则: 赢者列表
	/// </summary>
	void DoFinalGroup() {
        _status = CSStatus.FINAL;
        foreach (CSMatchGroup g in _semifinalGroups) {
			PlayerInfo winner = null;
			if (g.score1 > g.score2) {
				winner = g.player1;
			} else {
				winner = g.player2;
			}
			AddPlayerToGroup (winner, _finalGroups);
		}
		// Two semifinal winners form the single final group.
		_isPromoted = IsPlayerInGroup (Player, _finalGroups);
    }

	/// <summary>
	/// Judges the final and ends the tournament.
	/// </summary>
	void GameEnd(){
		// The local player must be in the final group, because the result of MyselfGroup is used
		// without a null check. A win means having the higher score on the player's own side of
		// the group.
		CSMatchGroup group = MyselfGroup ();
		_isChallengeSuccess = group.player1 == Player ? group.score1 > group.score2 : group.score1 < group.score2 ;
		_isPromoted = false;
		_status = CSStatus.END;
	}

	// 玩家是否在分组列表中
	bool IsPlayerInGroup(PlayerInfo player,List<CSMatchGroup> groups){
		foreach (CSMatchGroup g in groups) {
			if (player == g.player1 || player == g.player2) {
				return true;
			}
		}
		return false;
	}

	// 添加玩家到分组列表
	void AddPlayerToGroup(PlayerInfo player ,List<CSMatchGroup> groups){
		CSMatchGroup toGroup = null;
		foreach (CSMatchGroup g in groups) {
			// The first group with player1 set and player2 empty is filled. If no such group
			// exists, a new one is started, so players pair up two by two in the order they are
			// added.
			if (g.player1 != null && g.player2 == null) {
				toGroup = g;
				break;
			}
		}
		if (toGroup == null) {
			CSMatchGroup g= new CSMatchGroup();
			g.player1 = player;
			groups.Add (g);
		} else {
			toGroup.player2 = player;
		}
	}

	// 获得自己所处分组
	public CSMatchGroup MyselfGroup(){
		// Returns null in NONE and END, since neither stage has a group list to search.
		if (_status == CSStatus.QUARTERFINAL) {
			return GetMyselfGroup (_quarterfinalGroups);
		} else if (_status == CSStatus.SEMIFINAL) {
			return GetMyselfGroup (_semifinalGroups);
		} else if(_status == CSStatus.FINAL)
        {
			return GetMyselfGroup (_finalGroups);
		}
		return null;
	}

	CSMatchGroup GetMyselfGroup(List<CSMatchGroup> groups){
		foreach (CSMatchGroup g in groups) {
			if (g.player1 == _player || g.player2 == _player) {
				return g;
			}
		}
		return null;
	}

	// AI决斗
	public void DoAI(){
		CSMatchGroup myGroup = MyselfGroup ();
		if (_status == CSStatus.QUARTERFINAL) {
			foreach (CSMatchGroup g in _quarterfinalGroups) {
				if(g!=myGroup)DoAI(g);
			}
		} else if (_status == CSStatus.SEMIFINAL) {
			foreach (CSMatchGroup g in _semifinalGroups) {
				if(g!=myGroup)DoAI(g);
			}
        }
	}
	void DoAI(CSMatchGroup g){
		bool isOver = false;
		while (!isOver) {
			// Random.Range with integer bounds excludes the maximum, so the value is 1 or 2 and
			// each side wins a point half the time. Play stops at 2 points, which makes it best of
			// three, for example 1-0, 1-1, 2-1. It cannot end tied.
			int random = UnityEngine.Random.Range (1,3);
			if (random == 1)
				g.score1++;
			else
				g.score2++;
			if (g.score1 == 2||g.score2 == 2) {
				isOver = true;
			}
		}
	}
}
