/*
 * Chooses the tournament panel to open on enable: the bracket if a draw exists, the search panel
 * if no tournament core exists.
 */
using UnityEngine;

public class CSPanelManager : MonoBehaviour {
    public PanelManager _panelManager;
    public Animator _searchPanel;
    public Animator _matchPanel;

	void OnEnable()
	{
		if(CSMatchCore.share != null)
		{
			// Status is NONE only before the core's Start has run, and in that case no panel is
			// opened.
			if(CSMatchCore.share.Status != CSStatus.NONE)
			{
                _panelManager.OpenPanel(_matchPanel);
            }
        }
		else
		{
			_panelManager.OpenPanel(_searchPanel);
		}
	}
}
