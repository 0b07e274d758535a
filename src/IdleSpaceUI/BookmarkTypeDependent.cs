/*
 * Base for tab buttons and screens. It holds the bookmark type, receives its owning BookmarksPanel
 * through Init, and by default SetPressed shows or hides its GameObject.
 */
using UnityEngine;

namespace IdleSpaceUI
{
	public class BookmarkTypeDependent : MonoBehaviour 
	{
		[SerializeField]
		protected BookmarkType bookmarkType;

		public BookmarkType BookmarkType { get { return bookmarkType; } }

		protected BookmarksPanel panel;

		public void Init(BookmarksPanel panel)
		{
			this.panel = panel;
		}

		public virtual void SetPressed(bool value)
		{
			gameObject.SetActive(value);
		}
	}
}
