/*
 * Turns an instantiated stage prefab that contains MapEditor marker components into game content.
 * BuildGrounds and BuildProps attach prefabs loaded from Resources under their markers, keeping
 * the markers. GetObstacleContents, GetEnemyContents and GetHeroPosition read their markers into
 * plain data and then destroy them. BuildNavMesh adds a NavMeshSurface to this object and bakes
 * it, and the bake collects only the geometry present when it runs.
 */
using UnityEngine;
using UnityEngine.AI;
using Project.MapEditor;

namespace Project.Model
{
    public class Map : MonoBehaviour
    {
        public void BuildGrounds()
        {
            MapEditor.Ground[] editorGrounds = this.GetComponentsInChildren<MapEditor.Ground>();
            foreach (MapEditor.Ground editorGround in editorGrounds)
            {
                // The ground prefab path is built from the marker's id. The instance is parented
                // to the marker, centred on it and given the marker's size.
                Ground prefab = Resources.Load<Ground>("Grounds/" + editorGround.GetId());
                Ground instance = Instantiate(prefab, editorGround.transform, false);
                instance.transform.localPosition = Vector3.zero;
                instance.SetSize(editorGround.GetSize());
            }
        }

        public void BuildProps()
        {
            MapEditor.Props[] editorObjects = this.GetComponentsInChildren<MapEditor.Props>();
            foreach (MapEditor.Props editorObject in editorObjects)
            {
                GameObject prefab = Resources.Load<GameObject>("Props/" + editorObject.name);
                GameObject instance = Instantiate(prefab, editorObject.transform, false);
                // Props are looked up by the marker's GameObject name and raised half a unit above
                // the marker.
                instance.transform.localPosition = new Vector3(0f, 0.5f, 0f);
            }
        }

        public MapObstacleContent[] GetObstacleContents()
        {
            MapEditor.Obstacle[] editorComponents = this.GetComponentsInChildren<MapEditor.Obstacle>();
            MapObstacleContent[] contents = new MapObstacleContent[editorComponents.Length];
            for (int i = 0; i < editorComponents.Length; ++i)
            {
                MapEditor.Obstacle editorComponent = editorComponents[i];
                MapObstacleContent content = default(MapObstacleContent);
                content.type = editorComponent.GetObstacleType();
                // Obstacle and hero positions are taken half a unit below their markers, the
                // reverse of the prop offset.
                content.position = editorComponent.transform.position - new Vector3(0, 0.5f, 0);
                content.rotation = editorComponent.transform.rotation.eulerAngles;
                contents[i] = content;
                Destroy(editorComponent.gameObject);
            }
            return contents;
        }

        public MapEnemyContent[] GetEnemyContents()
        {
            MapEditor.Enemy[] editorComponents = this.GetComponentsInChildren<MapEditor.Enemy>();
            System.Collections.Generic.List<MapEnemyContent> contents = new System.Collections.Generic.List<MapEnemyContent>();
            for (int i = 0; i < editorComponents.Length; ++i)
            {
                MapEditor.Enemy editorComponent = editorComponents[i];
                // One marker expands to a grid of enemies spaced 2 units apart. A size of (3, 2)
                // yields 6 entries at x offsets 0, 2, 4 and z offsets 0, 2, all with the marker's
                // type and level.
                for (int x = 0; x < editorComponent.GetSize().x; ++x)
                {
                    for (int z = 0; z < editorComponent.GetSize().y; ++z)
                    {
                        MapEnemyContent content = default(MapEnemyContent);
                        content.type = editorComponent.GetEnemyType();
                        content.level = editorComponent.GetLevel();
                        content.position = editorComponent.transform.position + new Vector3(x * 2, 0, z * 2);
                        contents.Add(content);
                    }
                }
                Destroy(editorComponent.gameObject);
            }
            return contents.ToArray();
        }

        public Vector3 GetHeroPosition()
        {
            MapEditor.Hero editorComponent = this.GetComponentInChildren<MapEditor.Hero>();
            Vector3 position = editorComponent.transform.position - new Vector3(0, 0.5f, 0);
            // The hero marker is destroyed once its position has been read.
            Destroy(editorComponent.gameObject);
            return position;
        }

        public void BuildNavMesh()
        {
            NavMeshSurface navMeshSurface = gameObject.AddComponent<NavMeshSurface>();
            navMeshSurface.BuildNavMesh();
        }
    }
}
