/*
 * Pages a ScrollRect's GridLayoutGroup content one item step at a time. In Accurate mode it keeps
 * the list endless by moving m_PageNeighborsCount children from one end of content to the other
 * and shifting anchoredPosition by the same distance. Init must run first: it reads item size from
 * the first child's LayoutElement and spacing and padding from the GridLayoutGroup, then sizes and
 * centres content. Swipes only set m_LerpTo and raise the lerp flag, and further page changes wait
 * until that flag is cleared through the lerp property. Reading currentScreen can reorder children
 * in Move mode.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System; 

public class ScrollRectEndlessForTintamaresque : ScrollRect
{
//============================================================================================================================
	private int m_ItemsCount;
	private int m_ContainerSize;
	private Vector2 	 	m_ItemSize;
	private RectOffset  	m_ItemPadding;
	private float 	 		m_ItemSpacing;
	private RectTransform 	m_ContentTransform;
	private Vector2 		m_DragStartPosition;
	private bool 	 		m_DragAllow;
	private bool 	 		m_Lerp;
	private Vector2 		m_LerpTo;
	private float 	 		m_StepSize;
	private float 	 		m_CurrentScreenAbsPoz;
	private int 	 		m_CurrentScreenCalc;
	private float 			m_TempSize;
	[SerializeField]
	private int 			m_PageItemsCount = 3;
	[SerializeField]
	private int 			m_PageNeighborsCount = 1;
	/// <summary>
	/// Starts at -1 so the first page calculation always counts as a change.
	/// </summary>
	private int 			m_TempCurrentScreen = -1;
	private float 			m_CurrentSpeed = 1f;
	private ScrollType 		m_CurrentScrollType;
	private EndlessType 	m_CurrentEndlessType;
	private string 			m_DisableAction;
	private string 			m_InitAction;
	private GameObject		m_CurrentElement;
	private Vector3 		m_TempPosition;

	private OnSwipe 		m_OnSwipe;

public bool dragAllow { get{ return m_DragAllow; } set{ m_DragAllow = value; }}
public bool lerp 	  { get{ return m_Lerp;      } set{ m_Lerp = value;      }}	
//----------------------------------------------------------------------------------------------------------------------------
public GameObject currentElement 
{
	get{ return m_CurrentElement; }
}
//----------------------------------------------------------------------------------------------------------------------------
public delegate void	  OnSwipe();
public enum 			  EndlessType : int { Accurate = 0, Smart = 1 };
public enum 			  ScrollType : int { Lerp = 0, Move = 1 };

private void InitValues()
{
	m_ContentTransform = content.GetComponent<RectTransform>();
	// Requires at least one child with a LayoutElement and a GridLayoutGroup on content; item size
	// comes from the first child only.
	m_ItemSize.x  	   = content.GetChild(0).GetComponent<LayoutElement>().preferredWidth;
	m_ItemSize.y  	   = content.GetChild(0).GetComponent<LayoutElement>().preferredHeight;
	m_ItemSpacing 	   = horizontal ? content.GetComponent<GridLayoutGroup>().spacing.x : content.GetComponent<GridLayoutGroup>().spacing.y;
	m_ItemPadding 	   = content.GetComponent<GridLayoutGroup>().padding;

	if (horizontal) m_StepSize = m_ItemSize.x + m_ItemSpacing;
	else if(vertical) m_StepSize = m_ItemSize.y + m_ItemSpacing;

	// InitSize must come first, since centring and the page calculation read m_ItemsCount and
	// m_ContainerSize.
	InitSize(0);
	SetCenterPosition();
	InitCurrentScreen();
	// m_TempCurrentScreen was just set by the page calculation and is used as the child index of
	// the current element.
	m_CurrentElement = content.GetChild(m_TempCurrentScreen).gameObject;
	m_TempPosition   = m_ContentTransform.anchoredPosition;
}

public void Init(int pageCount, float speed, ScrollType scrollType, EndlessType endlessType, OnSwipe onSwipeDelegate = null)
{
	// Page size is stored before InitValues because centring and sizing use it. The scroll and
	// endless types are stored after, so during the first Init the page change handler sees the
	// default Lerp type and reorders nothing.
	m_PageItemsCount 	= pageCount;
	InitValues();
	m_CurrentSpeed 		= speed;
	m_CurrentScrollType = scrollType;
	m_CurrentEndlessType = endlessType;

	if (onSwipeDelegate != null) {
		m_OnSwipe = onSwipeDelegate;
	}
}

public void Init(int pageCount, float speed, ScrollType scrollType, EndlessType endlessType, string initAction, string disableAction, OnSwipe onSwipeDelegate = null)
{
	m_PageItemsCount 	= pageCount;
	InitValues();
	m_CurrentSpeed 		= speed;
	m_CurrentScrollType = scrollType;
	m_CurrentEndlessType = endlessType;
	m_InitAction 		= initAction;
	m_DisableAction 	= disableAction;

	if (onSwipeDelegate != null) {
		m_OnSwipe = onSwipeDelegate;
	}
}

public void SetCenterPosition()
{
	// Example with page size 3: 3 items (a multiple, odd) align to the left padding, 6 items (a
	// multiple, even) shift left by half an item width, and 4 items go to 0. Only x changes.
	if (m_ItemsCount % m_PageItemsCount == 0 && m_ItemsCount % 2 != 0) {
		m_ContentTransform.anchoredPosition = new Vector2(m_ItemPadding.left, 									m_ContentTransform.anchoredPosition.y);
	} else if (m_ItemsCount % m_PageItemsCount == 0 && m_ItemsCount % 2 == 0) {
		m_ContentTransform.anchoredPosition = new Vector2(-m_ItemSize.x/2, 									m_ContentTransform.anchoredPosition.y);
	} else {
		m_ContentTransform.anchoredPosition = new Vector2(0f, 													m_ContentTransform.anchoredPosition.y);
	}
}

void Update()
{
}

public void PositionToItem(int number)
{
	if (horizontal) {
		// Offsets the centre by whole steps: with a step of 120, item 5 while on page 3 gives the
		// centre minus 240.
		m_ContentTransform.anchoredPosition = new Vector2(AnchoredCenterPosition - (number - currentScreen) * (m_ItemSize.x + m_ItemSpacing),   							m_ContentTransform.anchoredPosition.y);
	} else if (vertical) {
		m_ContentTransform.anchoredPosition = new Vector2(m_ContentTransform.anchoredPosition.x, 				AnchoredCenterPosition - (number - currentScreen) * (m_ItemSize.y + m_ItemSpacing));
	}
}

public void LerpToCenter()
{
	if (!m_Lerp) {
		if (horizontal) {
			m_LerpTo = new Vector2(AnchoredCenterPosition, 														m_ContentTransform.anchoredPosition.y);
		} else if (vertical) {
			m_LerpTo = new Vector2(m_ContentTransform.anchoredPosition.x, 										AnchoredCenterPosition);
		}
		m_Lerp = true;
	}
}

public void LerpToNextPage()
{
	if (!m_Lerp) {
		if (!string.IsNullOrEmpty(m_DisableAction)) m_CurrentElement.SendMessage(m_DisableAction);

		// Moves the target one step right on x and sets y to 0; the current element receives the
		// disable message first.
		m_LerpTo = new Vector2(m_ContentTransform.anchoredPosition.x + m_StepSize, 								0);
		m_Lerp = true;

		if (m_CurrentEndlessType == EndlessType.Accurate) AddToFirst();
		if (m_OnSwipe != null) m_OnSwipe();
	}
}

public void LerpToPrevPage()
{
	if (!m_Lerp) {
		if (!string.IsNullOrEmpty(m_DisableAction)) m_CurrentElement.SendMessage(m_DisableAction);

		m_LerpTo = new Vector2(m_ContentTransform.anchoredPosition.x - m_StepSize, 								0);
		m_Lerp = true;

		if (m_CurrentEndlessType == EndlessType.Accurate) AddToLast();
		if (m_OnSwipe != null) m_OnSwipe();
	}
}

public override void OnBeginDrag(PointerEventData eventData)
{
	m_DragStartPosition = eventData.position;
}

public override void OnDrag(PointerEventData eventData)
{
	if (!m_DragAllow) {
		return;
	}

	// Allows one page change per drag, since the raised lerp flag blocks more. The pointer must
	// move over 30 pixels on x: rightward goes to the next page, leftward to the previous. Base
	// ScrollRect dragging is not called, so content is never dragged directly.
	if (!m_Lerp &&  m_ItemsCount > m_PageItemsCount) {
		if (m_DragStartPosition.x < eventData.position.x - 30) {
			LerpToNextPage();
		} else if (m_DragStartPosition.x > eventData.position.x + 30) {
			LerpToPrevPage();
		}
	}
}

void OnChangePage()
{
	InitEndless();
}

void AddToFirst()
{
	// The loop runs m_PageNeighborsCount times, each time moving the last child to the front.
	for (int a = m_ItemsCount - m_PageNeighborsCount; a < m_ItemsCount; a++) {
		content.GetChild(m_ItemsCount - 1).SetAsFirstSibling();
	}

	// Shifting content back by the same number of steps keeps the visible items in place. An
	// active target shifts too, so it still points at the same item: with one neighbour and a step
	// of 120, x goes from 240 to 120.
	if (horizontal) {
		m_ContentTransform.anchoredPosition -= new Vector2(m_PageNeighborsCount * (m_ItemSize.x + m_ItemSpacing), 0);
		if (m_Lerp) {
			m_LerpTo.x -= m_PageNeighborsCount * (m_ItemSize.x + m_ItemSpacing);
		}
	} else if (vertical) {
		m_ContentTransform.anchoredPosition -= new Vector2(0, m_PageNeighborsCount * (m_ItemSize.y + m_ItemSpacing));
		if (m_Lerp) {
			m_LerpTo.y -= m_PageNeighborsCount * (m_ItemSize.y + m_ItemSpacing);
		}
	}
}

void AddToLast() 
{
	// Mirror of AddToFirst: leading children go to the back, and content and target shift forward
	// by the same distance.
	for (int a = 0; a < m_PageNeighborsCount; a++) {
		content.GetChild(0).SetAsLastSibling();
	}

	if (horizontal) {
		m_ContentTransform.anchoredPosition += new Vector2(m_PageNeighborsCount * (m_ItemSize.x + m_ItemSpacing), 0);
		if (m_Lerp) { 
			m_LerpTo.x += m_PageNeighborsCount * (m_ItemSize.x + m_ItemSpacing);
		}
	} else if (vertical) {
		m_ContentTransform.anchoredPosition += new Vector2(0, m_PageNeighborsCount * (m_ItemSize.y + m_ItemSpacing));
		if (m_Lerp) { 
			m_LerpTo.y += m_PageNeighborsCount * (m_ItemSize.y + m_ItemSpacing);
		}
	}
}

private void InitEndless()
{
	// Only Move scrolling reorders here. A rise in x since the last recorded position sends
	// children to the back; otherwise they go to the front.
	if (m_CurrentScrollType == ScrollType.Move) {
		if (m_TempPosition.x < m_ContentTransform.anchoredPosition.x) {
			AddToLast();
			m_TempPosition = m_ContentTransform.anchoredPosition;
		} else {
			AddToFirst();
			m_TempPosition = m_ContentTransform.anchoredPosition;
		}
	}	
}

public void InitSize(int count = 0)
{
	// count lets the size include items not yet under content. Example: 5 items of width 100,
	// spacing 20 and padding 10 and 10 give 5 * 120 + 20 = 620.
	m_ItemsCount = content.childCount + count;

	if (horizontal) {
		m_TempSize 		= m_ItemsCount * (m_ItemSize.x + m_ItemSpacing) + m_ItemPadding.left + m_ItemPadding.right;
		m_ContainerSize = (int)m_TempSize;
		m_ContentTransform.sizeDelta = new Vector2(m_TempSize, m_ContentTransform.sizeDelta.y);
	} else if (vertical) {
		m_TempSize 		= m_ItemsCount * (m_ItemSize.y + m_ItemSpacing) + m_ItemPadding.top + m_ItemPadding.bottom;
		m_ContainerSize = (int)m_TempSize;
		m_ContentTransform.sizeDelta = new Vector2(m_ContentTransform.sizeDelta.x, m_TempSize);
	}
	// With one page or less there is nothing to page, so content aligns to the left padding.
	if (m_ItemsCount > m_PageItemsCount) {
		PositionToItem(currentScreen);
	} else {
		m_ContentTransform.anchoredPosition = new Vector2(m_ItemPadding.left, m_ContentTransform.anchoredPosition.y);
	}
}

public void InitCurrentScreen()
{
	m_CurrentScreenAbsPoz = Math.Abs(m_ContentTransform.offsetMin.x);
	m_CurrentScreenAbsPoz = Mathf.Clamp(m_CurrentScreenAbsPoz, 1f, m_ContainerSize);
	// Example: an offsetMin.x of -300 in a 620 container of 5 items gives 300 / 620 * 5 = 2.42,
	// rounded to 2. Math.Round rounds halves to even, so 2.5 also gives 2.
	m_CurrentScreenCalc   = (int)Math.Round(m_CurrentScreenAbsPoz / m_ContainerSize * m_ItemsCount);
	if (m_TempCurrentScreen != m_CurrentScreenCalc) {
		m_TempCurrentScreen = m_CurrentScreenCalc;
		OnChangePage();
	}
}

/// <summary>
/// Runs the same calculation as InitCurrentScreen, so any read, including those in PositionToItem
/// and AnchoredCenterPosition, may trigger OnChangePage.
/// </summary>
public int currentScreen { get {
		m_CurrentScreenAbsPoz = Math.Abs(m_ContentTransform.offsetMin.x);
		m_CurrentScreenAbsPoz = Mathf.Clamp(m_CurrentScreenAbsPoz, 1f, m_ContainerSize);
		m_CurrentScreenCalc   = (int)Math.Round(m_CurrentScreenAbsPoz / m_ContainerSize * m_ItemsCount);
		if (m_TempCurrentScreen != m_CurrentScreenCalc) {
			m_TempCurrentScreen = m_CurrentScreenCalc;
			OnChangePage();
		}
		return m_CurrentScreenCalc;
	}
}

public float AnchoredCenterPosition
{
	get {
		if (m_ItemsCount == m_PageItemsCount) {
			return 0f;
		} else {
			// m_ContainerSize / 2 is integer division. Example: container 620, width 100, spacing
			// 20, padding 10 and 10, page 3 gives 310 - (120 * 2 + 50 - 20 + 20) = 20.
			return m_ContainerSize / 2 - ((m_ItemSize.x + m_ItemSpacing) * (currentScreen - 1) + m_ItemSize.x / 2 - m_ItemSpacing 
				+ m_ItemPadding.left + m_ItemPadding.right);
		}
	}
}
//============================================================================================================================
} // -------------------------------------------------------------------------
