// Stand-in for EnhancedScroller (EnhancedUI): a carousel that shows a window of its delegate's cells,
// keeps the cell views of indices that stay in view, and jumps so a given index starts the window.
// No dragging happens here.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EnhancedUI
{
    public static class UtilityExtensions
    {
        public static RectTransform rectTransform(this Transform transform) { return transform as RectTransform; }
    }
}

namespace EnhancedUI.EnhancedScroller
{
    public interface IEnhancedScrollerDelegate
    {
        int GetNumberOfCells(EnhancedScroller scroller);
        EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex);
    }

    public class EnhancedScrollerCellView : MonoBehaviour
    {
        public int dataIndex;
        public EnhancedScroller parentEnhancedScroller;
        public virtual void RefreshCellView() { }
    }

    public class EnhancedScroller : MonoBehaviour
    {
        public enum TweenType { immediate, linear }

        public IEnhancedScrollerDelegate Delegate;
        public Action<int> DragEndEvent;
        public int centerNumber = 2;
        public int visibleCells = 5;
        public float startPosX, spacing;
        public List<EnhancedScrollerCellView> activeCellViews { get; } = new List<EnhancedScrollerCellView>();
        readonly List<EnhancedScrollerCellView> recycled = new List<EnhancedScrollerCellView>();
        int start, asked;

        public int NumberOfCells { get { return Delegate == null ? 0 : Delegate.GetNumberOfCells(this); } }

        public void ReloadData() { Show(start, true); }

        public void JumpToDataIndex(int dataIndex, float scrollerOffset, float cellOffset, bool useSpacing, TweenType tweenType, float tweenTime, Action jumpComplete)
        {
            // The offsets, the spacing flag and the tween settings are ignored. The window moves
            // at once and jumpComplete runs before returning, whereas EnhancedScroller can tween
            // the scroll position and calls jumpComplete when the tween ends.
            Show(dataIndex, false);
            jumpComplete?.Invoke();
        }

        /// <summary>The recycled view that last showed the asked index, else any recycled view, else a new one.</summary>
        public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView prefab)
        {
            var cell = recycled.Find(c => c.dataIndex == asked) ?? (recycled.Count > 0 ? recycled[0] : null);
            if (cell == null) return Instantiate(prefab);
            recycled.Remove(cell);
            return cell;
        }

        void Show(int first, bool reload)
        {
            int count = NumberOfCells;
            start = count == 0 ? 0 : (first % count + count) % count;
            int shown = Math.Min(visibleCells, count);
            recycled.AddRange(activeCellViews);
            activeCellViews.Clear();
            var kept = reload ? new List<EnhancedScrollerCellView>() : recycled.FindAll(c => ((c.dataIndex - start) % count + count) % count < shown);
            recycled.RemoveAll(kept.Contains);
            for (int i = 0; i < shown; i++)
            {
                asked = (start + i) % count;
                var cell = kept.Find(c => c.dataIndex == asked) ?? Delegate.GetCellView(this, asked, i);
                recycled.Remove(cell);
                cell.dataIndex = asked;
                cell.parentEnhancedScroller = this;
                cell.transform.SetParent(transform, false);
                cell.gameObject.SetActive(true);
                activeCellViews.Add(cell);
            }
            foreach (var cell in recycled) cell.gameObject.SetActive(false);
        }
    }
}
