// Stand-in for 2D Toolkit (tk2d), a renderer and UI kit: sprites, text and the scroll list's layout, as the game's scripts use them.
using System.Collections.Generic;
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour {
	public string text;
}

public class tk2dSpriteCollectionData : MonoBehaviour {
	public Texture2D texture;
}

public class tk2dBaseSprite : MonoBehaviour {
	public string spriteName;
	public tk2dSpriteCollectionData Collection;

	public void SetSprite(string name) {
		spriteName = name;
	}
}

public class tk2dSprite : tk2dBaseSprite {
	// A new sprite object showing the texture; its collection sits on a second new object.
	public static GameObject CreateFromTexture(Texture2D texture, tk2dSpriteCollectionSize size, Rect region, Vector2 anchor) {
		tk2dSpriteCollectionData collection = new GameObject("SpriteFromTexture").AddComponent<tk2dSpriteCollectionData>();
		collection.texture = texture;
		tk2dSprite sprite = new GameObject("Sprite").AddComponent<tk2dSprite>();
		sprite.Collection = collection;
		sprite.spriteName = texture.name;
		return sprite.gameObject;
	}
}

public class tk2dSlicedSprite : tk2dBaseSprite {
}

public class tk2dSpriteCollectionSize {
	public static tk2dSpriteCollectionSize ForTk2dCamera() {
		return new tk2dSpriteCollectionSize();
	}

	public static tk2dSpriteCollectionSize PixelsPerMeter(float pixelsPerMeter) {
		return new tk2dSpriteCollectionSize();
	}
}

public class tk2dUILayout : MonoBehaviour {
}

public class tk2dUILayoutItem {
	public static tk2dUILayoutItem FixedSizeLayoutItem() {
		return new tk2dUILayoutItem();
	}
}

public class tk2dUILayoutContainer : tk2dUILayout {
	public List<tk2dUILayoutItem> layoutItems = new List<tk2dUILayoutItem>();

	public int ItemCount {
		get { return layoutItems.Count; }
	}

	public void AddLayoutAtIndex(tk2dUILayout layout, tk2dUILayoutItem item, int index) {
		layoutItems.Insert(index, item);
		layout.transform.parent = transform;
	}
}

public class tk2dUILayoutContainerSizer : tk2dUILayoutContainer {
}

public class tk2dUIScrollableArea : MonoBehaviour {
	public tk2dUILayoutContainer ContentLayoutContainer;
	public float VisibleAreaLength;
}
