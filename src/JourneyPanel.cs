using UnityEngine;

/// <summary>
/// The journey map: pages of 29 stage buttons for every level, and the detail panel of a stage.
/// </summary>
public class JourneyPanel : MonoBehaviour
{
	public static JourneyPanel share;

	public GameObject _pagePrefab;
	public Transform _content;
	public GameObject _detailPanelPrefab;

	public const int LevelsPerPage = 29;

	void Awake()
	{
		share = this;
	}

	void Start()
	{
		int total = Level.all.Count;
		for (int page = 1; (page - 1) * LevelsPerPage < total; page++)
		{
			GameObject pageObj = Instantiate(_pagePrefab, _content);
			pageObj.GetComponent<LevelPage>().Init(page, total - (page - 1) * LevelsPerPage);
		}

		// Coming back from a stage opens the next one.
		int next = GameManager.share.fromLevel + 1;
		if (GameManager.share.fromLevel >= 0 && Level.all.ContainsKey(next))
		{
			LevelClickCallback(next);
		}
	}

	public void LevelClickCallback(int id)
	{
		GameObject panelObj = Instantiate(_detailPanelPrefab, transform);
		panelObj.GetComponent<LevelDetailPanel>().Init(Level.all[id]);
	}
}
