using UnityEngine;

// Create a "dungeon" using pre-made tiles.
// This script must be attached to a scene object with all the tiles assigned.
[DefaultExecutionOrder(-200)]
public class DungeonManager : MonoBehaviour
{
	public int m_Width = 10;        // How many tiles across the dungeon
	public int m_Height = 10;       // How many tiles high the dungeon
	public float m_Spacing = 4.0f;  // Size of each tile
	public GameObject[] m_Tiles = new GameObject[16];   // Populated with all the dungeon tiles.
	
	/// <summary>
	/// Execution order -200 makes this Awake run before scripts at the default order, so the tiles
	/// already exist when they start.
	/// </summary>
	void Awake()
	{
		// The same seed is used each time so the same dungeon is created.
		Random.InitState(23431);
        

		// Construct a dungeon by randomly fitting tiles together
		int[] cells = new int[m_Width * m_Height];
		for (int j = 0; j < m_Height; ++j)
        {
            
			for (int i = 0; i < m_Width; ++i)
			{
				bool W = false;
				bool N = false;
				if (i > 0)
					W = !((cells[(i - 1) + (j * m_Width)] & 0x01) == 0);
				if (j > 0)
					N = !((cells[i + ((j - 1) * m_Width)] & 0x02) == 0);

				int cell = 0;
				if (W)
					cell |= 0x04;
				if (N)
					cell |= 0x08;

				// Cells on the outer edge never open outward.
				if (i + 1 < m_Width)
				{
					if (Random.value > 0.5f)
						cell |= 0x1;
				}
				if (j + 1 < m_Height)
				{
					if (Random.value > 0.5f)
						cell |= 0x2;
				}
				cells[i + (j * m_Width)] = cell;
			}
		}

		// Instantiate the dungeon
		for (int j = 0; j < m_Height; ++j)
		{
			for (int i = 0; i < m_Width; ++i)
			{
				Vector3 pos = new Vector3(i * m_Spacing, 0.0f, j * m_Spacing);

				// Instantiate the tiles according to the tilemap created above
				if (m_Tiles[cells[i + (j * m_Width)]] != null)
					Instantiate(m_Tiles[cells[i + (j * m_Width)]], pos, Quaternion.identity);
			}
		}
	}
}
