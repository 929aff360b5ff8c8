/// <summary>
/// Ranking list whose Start calls the inherited scroll loop view setup.
/// </summary>
public class UIRankingPVP : ScrollLoopManager
{
	private void Start()
	{
		base.SetupScrollLoopView();
	}
}
