/*
 * Draws a family tree as a vertical stack of generations inside a scroll content rect. Each level
 * becomes a row with the main cat and an optional partner joined by a horizontal line. Each row is
 * linked to the one above by a connector from the midpoint of the previous pair down to the top of
 * the main node. Build clears the last drawing, forces a layout pass so the content width is
 * current, places nodes and lines, and then sets the content height. Every spawned object is
 * tracked so the next Build or Clear can remove it.
 */
using System;
using System.Collections.Generic;
using Game;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
   public sealed class FamilyTreeView : MonoBehaviour
   {
      public event Action OnBackButtonClicked;

      [SerializeField] private UnityEngine.UI.Button _backButton;

      [Header("Refs")]
      [SerializeField] private RectTransform _content;
      [SerializeField] private FamilyCatNodeView _nodePrefab;
      [SerializeField] private Image _linePrefab;

      [Header("Layout")]
      [SerializeField] private float _rowStep = 260f;
      [SerializeField] private float _pairGap = 320f;
      [SerializeField] private float _topPadding = 80f;
      [SerializeField] private float _bottomPadding = 80f;
      [SerializeField] private float _lineThickness = 10f;

      /// <summary>
      /// Every node and line that Build instantiates, kept so Clear can destroy them.
      /// </summary>
      private readonly System.Collections.Generic.List<GameObject> _spawnedObjects = new();
   
      private void Awake()
      {
         // The listener added here is removed in OnDestroy.
         _backButton.onClick.AddListener(BackButtonClick);
      }

      private void OnDestroy()
      {
         _backButton.onClick.RemoveListener(BackButtonClick);
      }
      
      public void OnShow()
      {
         gameObject.SetActive(true);
      }

      public void OnHide()
      {
         gameObject.SetActive(false);
      }
      
      private void BackButtonClick()
      {
         OnBackButtonClicked?.Invoke();
      }

      public void Build(IReadOnlyList<FamilyTreeLevelViewData> levels)
      {
         // Clearing first keeps a rebuild from stacking new nodes on top of the old ones.
         Clear();

         // Forcing the canvas and layout update, parent first and then content, makes
         // _content.rect.width reflect the current size before centerX is computed from it.
         Canvas.ForceUpdateCanvases();

         if (_content.parent is RectTransform viewportParent)
         {
            LayoutRebuilder.ForceRebuildLayoutImmediate(viewportParent);
         }

         LayoutRebuilder.ForceRebuildLayoutImmediate(_content);

         if (levels == null || levels.Count == 0)
         {
            // With no levels, the content is given a fixed height of 300 and nothing is drawn.
            ResizeContent(300f);
            return;
         }

         // The prefab's size gives the half height for connectors and the node height added to the
         // content height.
         Vector2 nodeSize = ((RectTransform)_nodePrefab.transform).sizeDelta;
         float halfNodeHeight = nodeSize.y * 0.5f;

         // Positions are measured from the content's top-left corner, so x runs from 0 to the
         // width and y goes negative downward. With width 1000 and a gap of 320, center is 500,
         // left is 340 and right is 660.
         float centerX = _content.rect.width * 0.5f;
         float halfPair = _pairGap * 0.5f;
         float leftX = centerX - halfPair;
         float rightX = centerX + halfPair;

         Vector2? parentCenter = null;

         for (int i = 0; i < levels.Count; i++)
         {
            FamilyTreeLevelViewData level = levels[i];
            // With padding 80 and step 260, row 0 sits at -80 and row 1 at -340.
            float row = -_topPadding - i * _rowStep;

            float mainX;
            float partnerX;

            // In the first row the pair sits symmetrically, with MainCatOnLeft choosing which side
            // the main cat takes.
            if (i == 0)
            {
               mainX = level.MainCatOnLeft ? leftX : rightX;
               partnerX = level.MainCatOnLeft ? rightX : leftX;
            }
            else
            {
               // In later rows the main cat sits at the center under the previous pair's midpoint,
               // and the partner goes to the opposite side's column.
               mainX = centerX;
               partnerX = level.MainCatOnLeft ? rightX : leftX;
            }

            RectTransform mainNode = CreateNode(level.MainCat, new Vector2(mainX, row));

            RectTransform partnerNode = null;
            // Without a partner, the main node's own position is where the next generation's
            // connector starts.
            Vector2 visualCenter = mainNode.anchoredPosition;

            if (level.PartnerCat != null)
            {
               partnerNode = CreateNode(level.PartnerCat, new Vector2(partnerX, row));
               CreateHorizontalLine(mainNode.anchoredPosition, partnerNode.anchoredPosition);
               // The midpoint of the pair, for example (340 + 660) / 2 = 500.
               visualCenter = (mainNode.anchoredPosition + partnerNode.anchoredPosition) * 0.5f;
            }

            if (parentCenter.HasValue)
            {
               CreateGenerationConnector(
                  parentCenter.Value,
                  mainNode.anchoredPosition,
                  halfNodeHeight
               );
            }

            // Remembered so the next row's connector can start from this row's center.
            parentCenter = visualCenter;
         }

         // With three levels, padding of 80 each, a step of 260 and nodes 200 high, the height is
         // 80 + 80 + 520 + 200 = 880.
         float contentHeight =
            _topPadding
            + _bottomPadding
            + (levels.Count - 1) * _rowStep
            + nodeSize.y;

         ResizeContent(contentHeight);
      }

      private RectTransform CreateNode(FamilyTreeCatViewData data, Vector2 position)
      {
         FamilyCatNodeView node = Instantiate(_nodePrefab, _content);
         RectTransform rt = node.RectTransform;

         // A top-left anchor with a centered pivot makes anchoredPosition the node's center
         // measured from the content's top-left corner, matching Build's coordinates.
         rt.anchorMin = new Vector2(0f, 1f);
         rt.anchorMax = new Vector2(0f, 1f);
         rt.pivot = new Vector2(0.5f, 0.5f);
         rt.anchoredPosition = position;

         node.Bind(data);
         // Making the node the last sibling draws it above the lines, which are moved to the front
         // of the sibling list.
         rt.SetAsLastSibling();

         _spawnedObjects.Add(node.gameObject);
         return rt;
      }

      private void CreateGenerationConnector(
         Vector2 fromCenter,
         Vector2 toCenter,
         float nodeHalfHeight)
      {
         Vector2 start = fromCenter;
         // Adding half the node height moves the end point up from the node's center to its top
         // edge.
         Vector2 end = toCenter + Vector2.up * nodeHalfHeight;

         // If the columns line up, one straight segment is enough. Otherwise three segments form
         // an elbow that turns at half height.
         if (Mathf.Approximately(start.x, end.x))
         {
            CreateVerticalLine(start, end);
            return;
         }

         // From y -80 down to a node top at -240, the turn happens at -160.
         float middleY = (start.y + end.y) * 0.5f;

         Vector2 p1 = start;
         Vector2 p2 = new Vector2(start.x, middleY);
         Vector2 p3 = new Vector2(end.x, middleY);
         Vector2 p4 = end;

         CreateVerticalLine(p1, p2);
         CreateHorizontalLine(p2, p3);
         CreateVerticalLine(p3, p4);
      }

      private void CreateHorizontalLine(Vector2 a, Vector2 b)
      {
         Image line = Instantiate(_linePrefab, _content);
         RectTransform rt = (RectTransform)line.transform;

         rt.anchorMin = new Vector2(0f, 1f);
         rt.anchorMax = new Vector2(0f, 1f);
         rt.pivot = new Vector2(0.5f, 0.5f);

         // The width spans the two x values and the line is centered between them at a's height,
         // so both points are expected to share a y value.
         rt.sizeDelta = new Vector2(Mathf.Abs(b.x - a.x), _lineThickness);
         rt.anchoredPosition = new Vector2((a.x + b.x) * 0.5f, a.y);
         // Moving the line to the first sibling draws it behind every node.
         rt.SetAsFirstSibling();

         _spawnedObjects.Add(line.gameObject);
      }

      private void CreateVerticalLine(Vector2 a, Vector2 b)
      {
         Image line = Instantiate(_linePrefab, _content);
         RectTransform rt = (RectTransform)line.transform;

         rt.anchorMin = new Vector2(0f, 1f);
         rt.anchorMax = new Vector2(0f, 1f);
         rt.pivot = new Vector2(0.5f, 0.5f);

         rt.sizeDelta = new Vector2(_lineThickness, Mathf.Abs(b.y - a.y));
         rt.anchoredPosition = new Vector2(a.x, (a.y + b.y) * 0.5f);
         rt.SetAsFirstSibling();

         _spawnedObjects.Add(line.gameObject);
      }

      private void ResizeContent(float height)
      {
         // Only the vertical size changes, and the current anchors are kept.
         _content.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);
      }

      private void Clear()
      {
         for (int i = 0; i < _spawnedObjects.Count; i++)
         {
            // Objects already destroyed elsewhere compare equal to null under Unity's overloaded
            // equality and are skipped.
            if (_spawnedObjects[i] != null)
            {
               Destroy(_spawnedObjects[i]);
            }
         }

         _spawnedObjects.Clear();
      }
   }
}
