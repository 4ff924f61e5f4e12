/*
 * Runs the cooking step: it builds food buttons, moves tapped foods onto the board slots kept in
 * SelectFoodManager, and starts cooking when the make button is slid or tapped. InitStage must run
 * before use; it clears leftover selections and subscribes OnSlide, which TermStage unsubscribes
 * while it destroys the buttons. A food tap goes through AddSelectFood to MoveSelectFood, whose
 * callback fills a slot and shows that slot's cut and fire toggles; tapping the placed icon calls
 * RemoveSelectFood. isSelected guards both start paths, which lead through OnComplete to
 * StartCooking and then the Topping stage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using jp.co.spoke.tbt.button.ui;
using jp.co.spoke.tbt.anime;
using jp.co.spoke.tbt.sound;

namespace Stem {
		public class CookingStage : GameOrderStage {

				public Chefs chefs;

				[SerializeField]
				private GameObject foodButtons;
				[SerializeField]
				private Button topButton;
				[SerializeField]
				private UISlideButton makeButton;
				[SerializeField]
				private ImageAnime makeBase;

				private Coroutine moveCoroutine;
				/// <summary>
				/// 調理室で調理可能な食材がセットされているか
				/// </summary>
				private bool isSelected;
				/// <summary>
				/// Icons still on their way to the board; MoveSelectFood waits until this is empty
				/// before refreshing the make button, so several quick taps all land first.
				/// </summary>
				private List<FoodIcon> moveFoodList = new List<FoodIcon>();

				/// <summary>
				/// Looked up on each access from the same GameObject.
				/// </summary>
				private CookingManager cooking {
						get { return GetComponent<CookingManager>(); }
				}

				private void Start() {
						// Turns off the slide component itself; the click listener below starts
						// the tap path through MoveMakeButton instead.
						makeButton.enabled = false;
						makeButton.GetComponent<Button>().onClick.AddListener(() => {
								StartCoroutine(MoveMakeButton());
						});
				}

				/// <summary>
				/// 調理開始
				/// </summary>
				private IEnumerator MoveMakeButton() {
						Enabled = false;
						// The stage's buttons are blocked first; this check then makes a second
						// tap a no-op, so cooking starts only once.
						if (isSelected) {
								yield break;
						}
						isSelected = true;
						foodButtons.GetComponent<UIScrollButton>().Enabled = false;
						foreach (Transform obj in foodButtons.transform) {
								obj.GetComponent<FoodButton>().RayCast = false;
						}
						//Sound
						SoundPlayer.instance.PlaySound("SE_CLICK");
						RectTransform rect = makeButton.GetComponent<RectTransform>();
						float targetX = makeButton.maxX;
						Vector2 posi = rect.anchoredPosition;
						// Eases toward maxX by a tenth of the remaining gap each frame: from 0 to
						// 100 the x goes 10, 19, 27.1 and so on, stopping once within 1 unit.
						// After that it snaps to the exact target with y set to 0.
						while (rect.anchoredPosition.x < targetX - 1) {
								posi.x += ((targetX - posi.x) / 10.0f);
								rect.anchoredPosition = posi;
								yield return null;
						}
						rect.anchoredPosition = new Vector2(targetX, 0);
						OnComplete();
				}

				/// <summary>
				/// Shows the make button only when at least one slot holds a food: it then takes
				/// clicks and its parent slides in. With all slots empty it ignores clicks and
				/// slides out.
				/// </summary>
				public void UpdateMakeButton() {
						bool exist = false;
						for (int index = 0; index < SelectFoodManager.listCount; index++) {
								if (SelectFoodManager.GetExist(index)) {
										exist = true;
								}
						}
						makeButton.GetComponent<Image>().raycastTarget = exist;
						if (exist) {
								makeButton.transform.parent.GetComponent<MoveItem>().In();
						} else {
								makeButton.transform.parent.GetComponent<MoveItem>().Out();
						}
				}

				/// <summary>
				/// Setting false hides the top button, blocks clicks on the top and order buttons
				/// and disables all four chefs; true undoes each of these. Only the stage itself
				/// may set it.
				/// </summary>
				public override bool Enabled {
						protected set {
								topButton.GetComponent<Image>().raycastTarget = value;
								if (value) {
										topButton.GetComponent<MoveItem>().In();
								} else {
										topButton.GetComponent<MoveItem>().Out();
								}
								orderButton.GetComponent<Image>().raycastTarget = value;
								//調理器具
								chefs.SelectChef.Enabled = value;
								chefs.CutChef.Enabled = value;
								chefs.FireChef.Enabled = value;
								chefs.ServeChef.Enabled = value;
						}
				}

				protected override void Awake() {
						// Slots are cleared before UpdateMakeButton, so the make button starts
						// hidden; food buttons already under the parent stay disabled until
						// InitStage builds new ones.
						SelectFoodManager.Reset();
						UpdateMakeButton();
						foreach (Transform obj in foodButtons.transform) {
								obj.GetComponent<FoodButton>().Enabled = false;
						}
						// Without a Core instance a debug order is set, so the stage can run on
						// its own.
						if (Core.instance == null) {
								debug.DebugSetting.SetOrder();
						}
                        base.Awake();
				}

				protected override void OnDestroy() {
						base.OnDestroy();
						chefs = null;
						makeButton = null;
						topButton = null;
						foodButtons = null;
						moveFoodList = null;
				}

				public override void InitStage() {
                        base.InitStage();
						// Removes icons and toggles left from an earlier run before the slots are
						// reset.
						if (SelectFoodManager.GetList() != null) {
								for (int index = 0; index < SelectFoodManager.listCount; index++) {
										SelectFoodState state = SelectFoodManager.GetListAt(index);
										if (state != null) {
												RemoveSelectFood(state.id);
										}
								}
						}
						SelectFoodManager.Reset();
						isSelected = false;
						makeButton.Enabled = false;
						// Paired with the unsubscribe in TermStage, so repeated Init and Term
						// cycles keep a single handler.
						makeButton.OnSlide += OnClickedMake;
						SetFoodButton();
						chefs.CutChef.ToggleVisible = false;
						chefs.FireChef.ToggleVisible = false;
						Enabled = true;
				}

				public override void TermStage() {
						base.TermStage();
						if (moveCoroutine != null) {
								StopCoroutine(moveCoroutine);
						}
						moveCoroutine = null;
						// Each food button is unhooked before it is destroyed, so no later tap
						// reaches AddSelectFood.
						foreach (Transform obj in foodButtons.transform) {
								obj.GetComponent<FoodButton>().FoodButtonUpEvent -= AddSelectFood;
								Destroy(obj.gameObject);
						}
						makeButton.OnSlide -= OnClickedMake;
						// Stops every running iTween, not only this stage's.
						iTween.Stop();
				}

				/// <summary>
				/// 食材ボタンをセット
				/// </summary>
				private void SetFoodButton() {
						// Always uses the Stage4 list, which holds all 41 food IDs in ascending
						// order.
						List<FoodStatus.ID> list = FoodButtonsManager.GetButtonList(Level.Stage4);
						foreach (FoodStatus.ID id in list) {
								FoodButton button = ResourcesLoader.instance.LoadFood<FoodButton>(id, "button");
								button.SetParent(foodButtons.GetComponent<UIScrollButton>());
								button.FoodButtonUpEvent += AddSelectFood;
								button.Enabled = true;
						}
				}

				/// <summary>
				/// 調理リストに追加
				/// </summary>
				public void AddSelectFood(FoodButton button) {
						// Ignores the tap when the board already holds SELECT_MAX foods.
						if (SelectStatus.SELECT_MAX <= chefs.SelectChef.numFood) {
								return;
						}
						//ドラッグ及びスクロール禁止
						button.Enabled = false;
						makeButton.Enabled = false;
						FoodIcon icon = ResourcesLoader.instance.LoadFood<FoodIcon>(button.id, "icon");
						icon.id = button.id;
						icon.group = button.group;
						icon.ButtonUpEvent += RemoveSelectFood;
						// まな板へ移動
						icon.transform.position = button.transform.position;
						icon.GetComponent<Image>().enabled = true;
						StartCoroutine(MoveSelectFood(icon, button));
				}

				private IEnumerator MoveSelectFood(FoodIcon icon, FoodButton button) {
						//押せないように
						moveFoodList.Add(icon);
						// SelectChef passes the slot index to this callback; it records the food's
						// ID, group, icon state, position and slot toggles in SelectFoodManager,
						// then makes the icon and both toggles clickable and drops the icon from
						// the in-flight list.
						int soundID = chefs.SelectChef.Set(icon.gameObject, true, (_index) => {
								SelectFoodState state = new SelectFoodState();
								icon.Enabled = true;
								state.id = button.id;
								state.group = button.group;
								state.button = button;
								state.icon = icon;
								state.cut = chefs.CutChef.GetToggle(_index);
								state.fire = chefs.FireChef.GetToggle(_index);
								state.state = icon.currentState;
								state.posi = icon.transform.localPosition;
								SelectFoodManager.Set(_index, state);
								CookToggle cut = state.cut.GetComponent<CookToggle>();
								cut.Visible = true;
								cut.Enabled = true;
								CookToggle fire = state.fire.GetComponent<CookToggle>();
								fire.Visible = true;
								fire.Enabled = true;
								moveFoodList.Remove(icon);
								icon = null;
								ResourcesLoader.instance.UnLoadAssets();
						});
			// The returned number picks the sound, one-based: 0 plays SE_SELECTED1.
			SoundPlayer.instance.PlaySound("SE_SELECTED" + (soundID + 1).ToString());
						while (moveFoodList.Count > 0) {
								yield return null;
						}
						UpdateMakeButton();
						moveCoroutine = null;
				}

				/// <summary>
				/// Finds the first occupied slot holding this ID, then detaches the food from all
				/// four chefs, enables its button again, hides its toggles and empties the slot.
				/// </summary>
				public void RemoveSelectFood(FoodStatus.ID id) {
						int index = 0;
						SelectFoodState state;
						for (int i = 0; i < SelectFoodManager.listCount; i++) {
								if (SelectFoodManager.GetExist(i) && SelectFoodManager.GetListAt(i).id == id) {
                                    index = i;
                                    break;
                                }
						}
						state = SelectFoodManager.GetListAt(index);
						Debug.LogFormat("{0} / {1}", index, state.id);
						chefs.SelectChef.Remove(state.icon.gameObject);
						chefs.CutChef.Remove(state.cut);
						chefs.FireChef.Remove(state.fire);
						chefs.ServeChef.Remove(state.icon);
						//ドラッグ及びスクロール禁止解除
						state.button.Enabled = true;
						CookToggle cut = state.cut.GetComponent<CookToggle>();
						cut.Visible = false;
						cut.Enabled = false;
						CookToggle fire = state.fire.GetComponent<CookToggle>();
						fire.Visible = false;
						fire.Enabled = false;
						SelectFoodManager.Set(index, null);
						// Plays the same one-based slot sound as when the slot was filled.
						SoundPlayer.instance.PlaySound("SE_SELECTED" + (index + 1).ToString());
						// Returns while any slot is still filled; only an emptied board, before
						// cooking has begun, hides the make button.
						for (int i = 0; i < SelectFoodManager.listCount; i++) {
								if (SelectFoodManager.GetExist(i)) {
										return;
								}
						}
						//ボタンの表示まで
						if (!isSelected) {
								UpdateMakeButton();
						}
				}

				#region UIボタンのイベント

				/// <summary>
				/// 「つくる」ボタン
				/// </summary>
				public void OnClickedMake() {
						// Called by the make button's slide; it keeps the same guard and steps as
						// MoveMakeButton, but without the slide animation.
						Enabled = false;
						if (isSelected) {
								return;
						}
						isSelected = true;
						foodButtons.GetComponent<UIScrollButton>().Enabled = false;
						foreach (Transform obj in foodButtons.transform) {
								obj.GetComponent<FoodButton>().RayCast = false;
						}
						//Sound
						SoundPlayer.instance.PlaySound("SE_CLICK");
						OnComplete();
				}
				#endregion

				/// <summary>
				/// ステージ終了
				/// </summary>
				private void OnComplete() {
						// Kept in the base class's coroutine field.
						coroutine = StartCoroutine(OnCompleteRoutine());
				}

				private IEnumerator OnCompleteRoutine() {
						// Waits for the exit animation that fits the play mode; any other mode
						// goes on after a single frame.
						switch (GameManager.playMode) {
								case PlayMode.Order:
										topButton.GetComponent<MoveItem>().Out();
										makeButton.transform.parent.GetComponent<MoveItem>().Out();
										yield return orderButton.GetComponent<MoveItem>().OutRoutine();
										break;
								case PlayMode.Free:
										topButton.GetComponent<MoveItem>().Out();
										yield return makeButton.transform.parent.GetComponent<MoveItem>().OutRoutine();
										break;
						}
						yield return null;
						StartCooking();
				}

				/// <summary>
				/// 調理をスタート
				/// </summary>
				private void StartCooking() {
						// When cooking finishes, the served foods are cleared and the scene moves
						// to the Topping stage.
						cooking.StartCooking(() => {
								chefs.ServeChef.RemoveFoods();
								ChangeStage(SceneStatus.ID.Topping);
						});
				}
		}
}
