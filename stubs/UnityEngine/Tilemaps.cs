// A stand-in for the Unity engine's tile maps.
using System.Collections.Generic;

namespace UnityEngine.Tilemaps
{
    public class TileBase : Object
    {
    }

    public interface ITilemap
    {
        TileBase GetTile(Vector3Int position);
    }

    public class Tilemap : Component, ITilemap
    {
        private readonly Dictionary<Vector3Int, TileBase> tiles = new Dictionary<Vector3Int, TileBase>();

        /// <summary>
        /// Null for an empty cell.
        /// </summary>
        public TileBase GetTile(Vector3Int position)
        {
            return tiles.GetValueOrDefault(position);
        }

        public void SetTile(Vector3Int position, TileBase tile)
        {
            tiles[position] = tile;
        }
    }
}
