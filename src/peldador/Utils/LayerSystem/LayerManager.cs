/*
 * Keeps a stack of layers, each a GameObject with its own Camera and IInputReceivable, placed far
 * apart in world space and drawn in camera-depth order. Initialize creates the single persistent
 * instance and derives the orthographic size and pixel-to-world factors from the screen.
 * AddLayerOnTop and RemoveLayer configure a layer and hand its child LayerSlice objects to
 * OrganizeEffects, which records a transition. Update then advances each transition one
 * insertion-order group at a time and finalizes the layer when its slices are done. Input is
 * blocked while any active layer is transitioning, and removals requested during an add are queued
 * until that add ends.
 */
using peldador.Utils;
using peldador.Utils.Extensions;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace peldador.Utils.LayerSystem {
    public class LayerManager : MonoBehaviour {
        private InputManager mInputManager = new InputManager();
        private List<GameObject> mLayersList = new List<GameObject>();

        private const float BASE_HEIGHT = 200f;
        private const float HEIGHT_INC = 3240f;

        //A variável abaixo serve para auxiliar no controle das camadas
        private float mCurrentHeight = BASE_HEIGHT;

        //A variável abaixo serve para definir a profundidade que a próxima camada terá
        private int mCurrentDepth = 0;

        //A lista abaixo servirá para saber quais camadas estão evoluindo de estado e quais ainda não terminaram com a transição.
        //Chave: uma camada; Valor: true - Está sendo removida atualmente / false - Está sendo adicionada atualmente
        private Dictionary<KeyValuePair<GameObject, bool>, List<LayerSlice>> mTransitioningLayers =
            new Dictionary<KeyValuePair<GameObject, bool>, List<LayerSlice>>();

        /// <summary>
        /// Holds receivers whose removal was requested while their layer was still running its add
        /// transition. Update performs the removal when that transition ends, and ClearAllLayers
        /// empties the list.
        /// </summary>
        private List<IInputReceivable> mRemovalQueue = new List<IInputReceivable>();

        private bool _mListenInputs = true;

        /// <summary>
        /// Set only by Initialize, so it is null until Initialize runs.
        /// </summary>
        public static LayerManager Instance { get; private set; }
        public static float RequiredOrtographicSize { get; private set; }
        private static int _sEditorWidth;
        private static int _sEditorHeight;
        private static int _sScreenWidth;
        private static int _sScreenHeight;

        public delegate void LayerHandler(GameObject layer);
        public event LayerHandler OnLayerAdd;

        /// <summary>
        /// Outside play mode the editor fields are returned instead of the dimensions captured by
        /// Initialize.
        /// </summary>
        public static int ScreenWidth {
            get {
                if (!Application.isPlaying) {
                    return _sEditorWidth;
                }
                return _sScreenWidth;
            }
        }
        public static int ScreenHeight {
            get {
                if (!Application.isPlaying) {
                    return _sEditorHeight;
                }
                return _sScreenHeight;
            }
        }
        public static float NormalizedScreenHeight { get; private set; }
        public static float NormalizedScreenWidth { get; private set; }
        public static float ScreenHeightNormalizer { get; private set; }
        public static float ScreenWidthNormalizer { get; private set; }
        /// <summary>
        /// When false, Update skips the input manager entirely, but transitions keep running.
        /// </summary>
        public bool ListenInputs {
            get {
                return _mListenInputs;
            }
            set {
                _mListenInputs = value;
            }
        }

        /// <summary>
        /// The offsets only affect layers placed afterwards, because positions are computed once in
        /// AddLayerOnTop.
        /// </summary>
        public float YOffset {
            get;
            set;
        }

        public float XOffset {
            get;
            set;
        }

        public float ZOffset {
            get;
            set;
        }

        /// <summary>
        /// Must run before any layer is added, because AddLayerOnTop reads RequiredOrtographicSize.
        /// The orthographic size is computed before CalculateNormalizedValues, which reads it, and
        /// the manager object survives scene loads.
        /// </summary>
        public static void Initialize(int targetWidth, int targetHeight, float targetOrtographicSize, bool reescale) {
            ScreenExtensions.GetFixedDimensions(ref _sScreenWidth, ref _sScreenHeight);

            var layerManager = new GameObject("LayerManager");
            DontDestroyOnLoad(layerManager);

            Instance = layerManager.AddComponent<LayerManager>();
            CalculateRequiredOrtographicSize(targetWidth, targetHeight, targetOrtographicSize, reescale);
            CalculateNormalizedValues();
        }

        private static void CalculateRequiredOrtographicSize(int targetWidth, int targetHeight, float ortographicSize, bool reescale) {
            // Example: a 1920x1080 target on a 1440x1080 screen gives realRatio 1 and targetRatio
            // 0.75, so with reescale a size of 5 becomes 5 × 1/0.75 ≈ 6.67, widening the view to
            // hold the target width. A 2560x1080 screen gives a targetRatio of about 1.33 and
            // keeps the size.
            float realRatio = (float) ScreenHeight / targetHeight;
            float targetRatio = (float) ScreenWidth / targetWidth;

            RequiredOrtographicSize = ortographicSize;
            if (reescale && realRatio > targetRatio) {
                RequiredOrtographicSize *= realRatio / targetRatio;
            }
        }

        private static void CalculateNormalizedValues() {
            float targetMultiplier = (float) ScreenWidth / ScreenHeight;
            // The view height in world units is twice the orthographic size, and the width follows
            // from the aspect ratio. Example: a size of 5 on 1920x1080 gives 10 units high, about
            // 17.78 wide, and about 0.00926 world units per pixel each way.
            NormalizedScreenHeight = 2 * RequiredOrtographicSize;
            NormalizedScreenWidth = NormalizedScreenHeight * targetMultiplier;
            ScreenWidthNormalizer = NormalizedScreenWidth / ScreenWidth;
            ScreenHeightNormalizer = NormalizedScreenHeight / ScreenHeight;
        }

        //Métodos para controle das camadas
        public void RegisterInputReceivableOnTop(IInputReceivable receivable, bool inputShallNotPass, bool listenOnEffects = false) {
            mInputManager.RegisterInputReceivableOnTop(receivable, inputShallNotPass, listenOnEffects);
        }

        public void UnregisterInputReceivable(IInputReceivable receivable) {
            mInputManager.UnregisterInputReceivable(receivable);
        }

        public bool IsLayerAdded(GameObject layer) {
            return mLayersList.Contains(layer);
        }

        public GameObject GetCurrentTopLayer() {
            var lastIndex = mLayersList.Count - 1;
            if (lastIndex >= 0) {
                return mLayersList[lastIndex];
            }
            return null;
        }

        /// <summary>
        /// Returns the depth of the last camera after the layers' cameras are ordered by depth, or
        /// 0 when there are no layers, so the first added layer gets depth 1. Every layer in the
        /// list needs a Camera component.
        /// </summary>
        public float GetCurrentMaxDepth() {
            float depth = 0;
            if (mLayersList.Count > 0) {
                var camerasInLayers = from layer in mLayersList
                                      select layer.GetComponent<Camera>();

                depth = camerasInLayers.NewOrderBy(camera => camera.depth).Last().depth;
            }
            return depth;
        }

        public Vector3 GetLayerPosition(float depth) {
            // Example: depth 2 with zero offsets puts the layer at y 200 + 3240 × 2 = 6680, so
            // each depth step sits 3240 units higher.
            return new Vector3(XOffset, YOffset + BASE_HEIGHT + HEIGHT_INC * depth, ZOffset);
        }

        public GameObject AddLayerOnTop(GameObject newLayerObj, bool inputShallNotPass = true, object dataPack = null,
                                        bool unstacking = false, bool listenOnEffects = false, float? forcedDepth = null) {
            // Setando as configurações da câmera
            var camera = newLayerObj.GetComponent<Camera>();
            camera.enabled = true;
            var inputReceivable = newLayerObj.GetComponent<IInputReceivable>();
            // Scaling by the viewport rect height keeps world units per pixel the same as a
            // full-screen camera, and the receivable's multiplier can enlarge or shrink the view
            // further.
            camera.orthographicSize = RequiredOrtographicSize * camera.rect.height * inputReceivable.GetOrthographicSizeMultiplier();
            // Clearing only depth leaves what lower-depth cameras drew visible beneath this layer.
            camera.clearFlags = CameraClearFlags.Depth;

            // With no layers this is 1, and with the top camera at depth 3 it is 4, unless
            // forcedDepth overrides it.
            float camDepth = (forcedDepth.HasValue ? forcedDepth.Value : GetCurrentMaxDepth() + 1);

            camera.depth = camDepth;
            newLayerObj.transform.position = GetLayerPosition(camDepth);

            // Anchors commit only after the transform has been placed at its depth position.
            newLayerObj.GetComponentsInChildren<AnchoredPositioningBehaviour>(true).ForEach(anchor => anchor.Commit());

            if (dataPack != null) {
                inputReceivable.OnDataPackReceived(dataPack);
            }

            // The broadcast reaches this object and all of its children, after any data pack has
            // been delivered.
            newLayerObj.BroadcastMessage("OnLayerAdd", SendMessageOptions.DontRequireReceiver);

            //Ordernar fatias para o LayerManager saber o que deverá ser atualizado
            var childrenGmObjs = newLayerObj.transform.GetChildren().Select(transf => transf.gameObject).ToArray();
            // Every direct child is expected to carry a LayerSlice. OnLayerPositionSet lets each
            // effect record its resting position now that the layer has moved, and the movement
            // effect later slides toward that position.
            var orderedSlices = new List<LayerSlice>();
            orderedSlices.AddRange(from sliceObj in childrenGmObjs
                                   select sliceObj.GetComponent<LayerSlice>());

            //Animar fatias
            orderedSlices.ForEach(sliceScript => sliceScript.OnLayerPositionSet());

            //Finalizar animação da camada
            mLayersList.Add(newLayerObj);
            // Input is registered before the effects start, and OrganizeEffects then blocks input
            // until the add transition finishes.
            mInputManager.RegisterInputReceivableOnTop(inputReceivable, inputShallNotPass, listenOnEffects);

            // The unstacking flag picks which effect two-effect slices play, as chosen in
            // LayerSlice.Init.
            OrganizeEffects(newLayerObj, false, unstacking);
            if (OnLayerAdd != null)
                OnLayerAdd(newLayerObj);

            return newLayerObj;
        }

        private bool IsLayerUnderAdding(GameObject layer) {
            // Only add transitions count, so a layer that is being removed is not under adding.
            return mTransitioningLayers.Keys.Any(key => key.Key == layer && key.Value == false);
        }

        public void ClearAllLayers() {
            // Layers are collected first because RemoveLayer edits mLayersList, which cannot
            // change while foreach enumerates it.
            List<GameObject> layersToRemove = new List<GameObject>();
            foreach (GameObject layerObj in mLayersList) {
                IInputReceivable receivable = layerObj.GetComponent<IInputReceivable>();
                if (receivable.ShouldRemoveOnClean) {
                    layersToRemove.Add(layerObj);
                }
            }
            foreach (GameObject layerObj in layersToRemove) {
                // Destroy is forced, so each of these layers either starts a removal transition
                // or, if it is still being added, joins the removal queue with RemoveAndDestroy
                // set.
                RemoveLayer(layerObj, false, true);
            }
            //chave: gameobject da layer; valor: se está sendo removida
            List<KeyValuePair<GameObject, bool>> keysToRemove = new List<KeyValuePair<GameObject, bool>>();

            // This second pass also catches the removal transitions just started above, so cleaned
            // layers end at once instead of animating out.
            foreach (KeyValuePair<GameObject, bool> key in mTransitioningLayers.Keys) {
                IInputReceivable receivable = key.Key.GetComponent<IInputReceivable>();
                if (receivable.ShouldRemoveOnClean) {
                    keysToRemove.Add(key);
                }
            }

            foreach (KeyValuePair<GameObject, bool> key in keysToRemove) {
                mTransitioningLayers.Remove(key);
                IInputReceivable receivable = key.Key.GetComponent<IInputReceivable>();
                key.Key.GetComponent<Camera>().enabled = false;
                // Only layers flagged RemoveAndDestroy are destroyed here. The others just lose
                // their camera, and any that were mid-add stay in mLayersList.
                if (receivable.RemoveAndDestroy) {
                    mLayersList.Remove(key.Key);
                    mInputManager.UnregisterInputReceivable(receivable);
                    receivable.OnBeforeLayerDestroyed();
                    Destroy(key.Key);
                }
            }

            // The whole queue is emptied, including entries for layers not flagged
            // ShouldRemoveOnClean.
            mRemovalQueue.Clear();
            // Re-evaluated because transitions were dropped here without passing through Update.
            EvaluateInputManagerBlockade();
        }

        public void RemoveLayer(GameObject layer, bool unstackPrevious = false, bool removeAndDestroy = false) {
            // A layer that is not in the list gives index -1, which makes the indexer in
            // RemoveLayer(int) throw.
            int index = mLayersList.IndexOf(layer);
            RemoveLayer(index, unstackPrevious, removeAndDestroy);
        }

        public void RemoveTopLayer(bool unstackPrevious = false, bool destroy = false) {
            // On an empty list the index is -1 and the indexer throws.
            var index = mLayersList.Count - 1;
            RemoveLayer(index, unstackPrevious, destroy);
        }

        public void RemoveLayer(int index, bool unstackPrevious = false, bool removeAndDestroy = false) {
            var layerObj = mLayersList[index];
            var inputReceivable = layerObj.GetComponent<IInputReceivable>();
            // Stored on the receivable so that a queued removal can be replayed later with the
            // same choice.
            inputReceivable.RemoveAndDestroy = removeAndDestroy;

            //Remover da lista de camadas
            if (IsLayerUnderAdding(layerObj)) {
                // A layer still in its add transition is queued, and Update calls RemoveLayer
                // again once that transition ends, so the add and the removal never run at the
                // same time.
                mRemovalQueue.Add(inputReceivable);
            }
            else {
                // Otherwise the layer leaves the stack and stops receiving input at once, while
                // its slices animate out.
                mLayersList.RemoveAt(index);
                mInputManager.UnregisterInputReceivable(inputReceivable);

                if (removeAndDestroy) {
                    mCurrentDepth--;
                    mCurrentHeight -= HEIGHT_INC;
                }

                // removeAndDestroy doubles as the unstacking flag. In two-effect slices, a
                // destroyed layer's slices use the movement effect and a kept layer's slices fade
                // out.
                OrganizeEffects(layerObj, true, removeAndDestroy);
            }
        }

        private void OrganizeEffects(GameObject layerObj, bool removing, bool unstacking) {
            // The receivable is told before any slice is initialized.
            layerObj.GetComponent<IInputReceivable>().OnLayerEffectStarted(removing);
            //Ordernar fatias para o LayerManager saber o que deverá ser atualizado
            var childrenGmObjs = layerObj.transform.GetChildren().Select(transf => transf.gameObject).ToArray();
            var orderedSlices = new List<LayerSlice>();
            orderedSlices.AddRange(from sliceObj in childrenGmObjs
                                   select sliceObj.GetComponent<LayerSlice>());

            //Animar fatias
            orderedSlices.Sort(delegate(LayerSlice layer1, LayerSlice layer2) {
                // Adding sorts by ascending InsertionOrder and removing sorts by descending order.
                // Example: orders 1, 2, 3 play 1 then 2 then 3 when added, and 3, 2, 1 when
                // removed.
                if (layer1.InsertionOrder < layer2.InsertionOrder) {
                    if (removing) {
                        return 1;
                    }
                    return -1;
                }
                else if (layer1.InsertionOrder == layer2.InsertionOrder) {
                    return 0;
                }
                else {
                    if (removing) {
                        return -1;
                    }
                    return 1;
                }
            });

            // Init runs for every slice here, including those whose group will wait in Update, so
            // each starts in its initial state.
            orderedSlices.ForEach(slice => slice.Init(removing, unstacking));

            if (removing) {
                // Every order becomes 1, so Update treats all slices as one group and a removal
                // animates them together.
                orderedSlices.ForEach(slice => slice.InsertionOrder = 1);
            }

            // Dictionary.Add throws if the same layer already has a transition with the same flag,
            // so a layer must finish one add or removal before starting another of the same kind.
            mTransitioningLayers.Add(new KeyValuePair<GameObject, bool>(layerObj, removing), orderedSlices);

            EvaluateInputManagerBlockade();
        }

        private void EvaluateInputManagerBlockade() {
            // Inactive layers are ignored, so a transition on a deactivated layer never blocks
            // input.
            mInputManager.IsInputBlocked = mTransitioningLayers.Keys.Where(layerAndFlag => layerAndFlag.Key.activeSelf).Count() != 0;
        }

        /// <summary>
        /// The value holds only until the next transition starts or ends, because
        /// EvaluateInputManagerBlockade overwrites it.
        /// </summary>
        public void ForceInputBlockValue(bool value) {
            mInputManager.IsInputBlocked = value;
        }

        private void Update() {
            if (ListenInputs) {
                mInputManager.Update(Time.deltaTime);
            }

            // A snapshot is iterated because entries are removed during the loop, and a replayed
            // removal adds a new entry. An entry added here is first visited next frame.
            foreach (KeyValuePair<GameObject, bool> keyPair in mTransitioningLayers.Keys.ToArray()) {
                var slices = mTransitioningLayers[keyPair];
                GameObject layerObj = keyPair.Key;
                IInputReceivable receivable = layerObj.GetComponent<IInputReceivable>();
                bool remove = keyPair.Value;

                //Anima cada fatia por camada, por ordem de inserção
                var insertionOrder = slices.Count > 0 ? slices[0].InsertionOrder : 0;
                // Only the leading run of slices that share the first slice's order is advanced.
                // Example: orders 1, 1, 2 advance both 1s until each finishes, and only then does
                // the 2 reach index 0 and start. With no slices the order is 0 and the run is
                // empty.
                int i = 0;
                // Nothing advances until the receivable reports it has started, though the layer
                // still counts as transitioning.
                if (receivable.HasStarted) {
                    for (; i < slices.Count && slices[i].InsertionOrder == insertionOrder; ++i) {
                        var slice = slices[i];
                        if (slice.UpdateSlice(Time.deltaTime)) {
                            // Stepping i back keeps the following slice at the same index after
                            // the removal shifts the list.
                            slices.RemoveAt(i--);
                        }
                    }
                }

                //Detecta a finalização da animação da layer 
                if (slices.Count == 0) {
                    // A layer without slices reaches this on its first Update.
                    if (remove) {
                        if (receivable.RemoveAndDestroy) {
                            receivable.OnBeforeLayerDestroyed();
                            // Destroy takes effect at the end of the frame, so disabling the
                            // camera below still reaches the object.
                            Destroy(layerObj);
                        }
                        else {
                            // A kept layer has its slices put back to their resting state so it
                            // can be shown again.
                            var childSlices = layerObj.GetComponentsInChildren<LayerSlice>();
                            foreach (var slice in childSlices) {
                                slice.Reset();
                            }
                        }

                        layerObj.GetComponent<Camera>().enabled = false;
                    }

                    mTransitioningLayers.Remove(keyPair);
                    
                    EvaluateInputManagerBlockade();

                    //Aparentemente esta condicional será verdadeira somente quando a camada estiver sendo adicionada
                    if (!remove && mRemovalQueue.Contains(receivable))
                    {
                        // Replays the queued removal with the stored destroy choice. This starts a
                        // new removal entry, so OnLayerEffectStarted(true) fires before the
                        // OnLayerEffectFinished(false) below.
                        RemoveLayer(layerObj, false, receivable.RemoveAndDestroy);
                        mRemovalQueue.Remove(receivable);
                    }

                    receivable.OnLayerEffectFinished(remove);
                }
            }
        }
    }
}
