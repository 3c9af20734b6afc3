/*
 * Lookup from unit code to card sprite, built on first use and shared by all card views.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Ui.Widgets
{
    public static class CardViewUtils
    {
        private static Dictionary<string, Sprite> _cardSprites;

        public static Sprite GetCardSpriteByModelCode( string code )
        {
            // The first call loads every sprite in the resource folder once; later calls reuse the
            // cache.
            if (_cardSprites == null)
            {
                LoadCardSprites();
            }

            Sprite sprite;
            // An unknown code leaves sprite null, which the callers log as a missing portrait.
            _cardSprites.TryGetValue( code, out sprite );
            return sprite;
        }

        private static void LoadCardSprites()
        {
            _cardSprites = new Dictionary<string, Sprite>();
            var sprites = Resources.LoadAll<Sprite>("Textures/cardsArena1");
            foreach (var sprite in sprites)
            {
                // Sprites are keyed by name; if two share a name, the last one loaded wins.
                _cardSprites[sprite.name] = sprite;
            }
        }
    }
}
