using System.Collections.Generic;
using UnityEngine;

//Практически автономный контроллер путевых точек
public class WaypointsManager : MonoBehaviour
{
	//Все путевые точки
	public List<Transform> waypoints = new List<Transform>();

	//Наблюдатель
	[System.NonSerialized]
	public static WaypointsManager Instance = null;


	//Точки для рисования
	private void OnDrawGizmos()
	{
	
		for (int i = 0; i < waypoints.Count; i++)
		{
			// An empty or deleted slot is skipped, so the rest of the path is still drawn.
			if (!waypoints[i]) continue;
			Gizmos.color = new Color(1, 1, 1, 1);
			Gizmos.DrawSphere(waypoints[i].transform.position, 2f);
			Gizmos.DrawWireSphere(waypoints[i].transform.position, 20);

			if (i < waypoints.Count - 1)
			{
				if (waypoints[i] && waypoints[i + 1] && waypoints.Count > 0)
				{
					Gizmos.color = Color.gray;
					if (i < waypoints.Count - 1)
					{
						Gizmos.DrawLine(waypoints[i].position, waypoints[i + 1].position);
					}
					// The closing line from last to first is drawn only when there are three or
					// more points.
					if (i < waypoints.Count - 2 && waypoints[waypoints.Count - 1] && waypoints[0])
					{
						//Соединить первый и последние точки
						Gizmos.DrawLine(waypoints[waypoints.Count - 1].position, waypoints[0].position);
					}
				}
			}
		}

	}

	
	//Начало игры
	private void Awake()
	{
			//Наблюдатель
			Instance = this;

			//Каждой точке присваиваем тег этого объекта
			foreach (Transform t in waypoints)
			{
				// Each waypoint takes this manager's tag.
				t.tag = gameObject.tag;
			}
	
	}

	//Случайная точка
	public Transform GetRandomWaypoint()
	{
		//Если точки не назначены, появляется ошибка, поэтому создадим одну, если её не существует
		if (waypoints.Count == 0)
		{
			// An empty list gets one waypoint at the world origin, parented here. Later calls
			// reuse that waypoint, and a call never indexes an empty list.
			GameObject wpz = new GameObject("Waypoint_zero " + waypoints.Count.ToString());
			wpz.transform.position = Vector3.zero;
			wpz.transform.SetParent(this.transform);
			waypoints.Add(wpz.transform);
		}

		//Получить случайный ориентир из указанного списка и вернуть его
		return waypoints[Random.Range(0, waypoints.Count)];
	}

}
