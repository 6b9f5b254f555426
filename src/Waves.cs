using UnityEngine;

/// <summary>
/// The enemy layout of each wave, on the Master object.
/// </summary>
public class Waves : MonoBehaviour {
	private const int columns = 9;
	private const int firstEnemy = 3;
	private const int enemyKinds = 111;

	/// <summary>
	/// The wave's grid, 9 columns wide, row 0 at the top: 0 is empty, n above 0 an enemy of prefab
	/// Tama n, a negative cell a boss of prefab Tama -n. Every 5th wave holds one boss at row 1,
	/// column 4; every other wave holds (wave - 1) % 5 + 1 full rows. The prefab changes every 5
	/// waves, from Tama3 through Tama113 and round again.
	/// </summary>
	public int[,] waveList(int wave) {
		int enemy = firstEnemy + ((wave - 1) / 5) % enemyKinds;
		if (wave % 5 == 0) {
			int[,] bossWave = new int[2, columns];
			bossWave[1, 4] = -enemy;
			return bossWave;
		}
		int rows = (wave - 1) % 5 + 1;
		int[,] list = new int[rows, columns];
		for (int i = 0; i < rows; i++) {
			for (int j = 0; j < columns; j++) {
				list[i, j] = enemy;
			}
		}
		return list;
	}
}
