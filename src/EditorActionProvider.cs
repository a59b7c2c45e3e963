/*
 * Maps each editor action value to a handler and runs it on request. The constructor takes the
 * session, settings and services from the two providers, then the init methods fill one dictionary
 * keyed by action; because Dictionary.Add throws on a repeated key, each action can be registered
 * by only one init method. Do checks the availability manager's executing flag, rewrites generic
 * cut, copy and delete into a panel-specific variant chosen by the focused panel, and invokes the
 * handler only when it is registered and reported available. Most handlers reach the canvas
 * through the c property, which reads the shared slot each time it is used.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace SpriteEditor
{
    class EditorActionProvider
    {
        EditorSession session;
        EditorSettings settings;
        LanguageProvidingService language;
        IoService io;
        ClipboardService clipboard;
        UiStateManager uiStateManager;


        /// <summary>
        /// Kept as the slot rather than as a canvas, so each handler works on whichever canvas the
        /// slot holds at the moment it runs, with no re-registration when the canvas changes.
        /// </summary>
        ReadOnlyCanvasSlot current;



        /// <summary>
        /// Shorthand that most handlers use; several handlers test it for null first and return
        /// without doing anything.
        /// </summary>
        ICanvas c { get { return this.current.Canvas; } }
        /// <summary>
        /// One handler per action, filled once by the init methods in the constructor and only read
        /// afterwards by Do.
        /// </summary>
        Dictionary<Actions, Action> editorActions = new Dictionary<Actions, Action>();


        /// <summary>
        /// Decides both whether Do may run at all and whether a given action is currently enabled;
        /// the convert methods query the same object through uiStateManager.
        /// </summary>
        UiStateManagerEditorActionAvailability actAvail;
        GeneralMethodProvider methods;


        public EditorActionProvider(ModelProvider models, ServiceProvider services)
        {
            this.session = models.Session;
            this.settings = models.Settings;



            this.language = services.Language;
            this.io = services.IO;
            this.clipboard = services.Clipboard;
            this.uiStateManager = services.UiStateManager;
            // The slot object is captured once here; later canvas switches are seen through it
            // rather than by reassigning this field.
            this.current = services.UiStateManager.CurrentCanvas.Slot;

            this.actAvail = services.UiStateManager.EditorActionAvailability;

            this.methods = services.GeneralMethods;


            // These must run after every field above is set, because the lambdas they register
            // capture this and read the fields when invoked. A second Add of the same action in
            // any of them would throw here, during construction.
            this.initMainMenuFile();
            this.initMainMenuEdit();
            this.initMainMenuSelect();
            this.initMainMenuView();
            this.initMainMenuHelp();
            this.initCanvasEdit();
            this.initPalette();
            this.initLayerList();
            this.initFrameAnimation();
            this.initSpriteAnimation();
        }


        /// <summary>
        /// Entry point for menus and shortcuts: a generic request such as copy is first resolved to
        /// the variant for the focused panel, then dispatched only if that variant is registered
        /// and currently available.
        /// </summary>
        public void Do(Actions action)
        {
            // Nothing runs unless the availability manager reports EditorActionExecuting as true;
            // while it is false, every request is dropped silently.
            if (!this.actAvail.EditorActionExecuting) return;


            // Only cut, copy and delete can change here; every other action passes through
            // unchanged.
            action = this.convertAction(action);

            // Both conditions must hold. An action without a handler, or one the availability
            // manager reports as off, is ignored without error.
            if (this.editorActions.ContainsKey(action) && this.actAvail.Get(action).Value)
            {
                this.editorActions[action].Invoke();
            }
        }

        /// <summary>
        /// Each converter returns its input untouched unless it is exactly its own generic action,
        /// so at most one of the three changes anything and their order does not affect the result.
        /// </summary>
        Actions convertAction(Actions action)
        {
            action = this.convertActionCut(action);
            action = this.convertActionCopy(action);
            action = this.convertActionDelete(action);

            return action;
        }
        /// <summary>
        /// Picks the cut variant for the focused panel. For example, with the palette focused and
        /// cut_colors available, cut becomes cut_colors; if cut_colors is unavailable or the panel
        /// is unlisted, cut comes back unchanged and Do runs it only if a handler is registered
        /// under that key.
        /// </summary>
        Actions convertActionCut(Actions action)
        {
            if (action != Actions.cut) return action;

            FocusedPanelType selected = this.uiStateManager.MainWindow.FocusedPanel;

            if (selected == FocusedPanelType.CanvasEdit)
            {
                if (this.uiStateManager.EditorActionAvailability.Get(Actions.cut_marquee).Value) return Actions.cut_marquee;
            }
            else if (selected == FocusedPanelType.Palette)
            {
                if (this.uiStateManager.EditorActionAvailability.Get(Actions.cut_colors).Value) return Actions.cut_colors;
            }
            else if (selected == FocusedPanelType.LayerList)
            {
                // With the layer list focused, an available marquee cut wins over cutting whole
                // layers, because it is checked first.
                if (this.uiStateManager.EditorActionAvailability.Get(Actions.cut_marquee).Value) return Actions.cut_marquee;
                if (this.uiStateManager.EditorActionAvailability.Get(Actions.cut_layers).Value) return Actions.cut_layers;
            }
            else if (selected == FocusedPanelType.FrameAnimation)
            {
                if (this.uiStateManager.EditorActionAvailability.Get(Actions.cut_frames).Value) return Actions.cut_frames;
            }
            else if (selected == FocusedPanelType.SpriteAnimation)
            {
                if (this.uiStateManager.EditorActionAvailability.Get(Actions.cut_sprites).Value) return Actions.cut_sprites;
            }

            return action;
        }
        /// <summary>
        /// Same resolution as for cut, giving copy_marquee, copy_colors, copy_layers, copy_frames
        /// or copy_sprites depending on the focused panel and what is available.
        /// </summary>
        Actions convertActionCopy(Actions action)
        {
            if (action != Actions.copy) return action;

            FocusedPanelType selected = this.uiStateManager.MainWindow.FocusedPanel;

            if (selected == FocusedPanelType.CanvasEdit)
            {
                if (this.uiStateManager.EditorActionAvailability.Get(Actions.copy_marquee).Value) return Actions.copy_marquee;
            }
            else if (selected == FocusedPanelType.Palette)
            {
                if (this.uiStateManager.EditorActionAvailability.Get(Actions.copy_colors).Value) return Actions.copy_colors;
            }
            else if (selected == FocusedPanelType.LayerList)
            {
                // As with cut, the marquee variant is preferred over copying layers when the layer
                // list has focus.
                if (this.uiStateManager.EditorActionAvailability.Get(Actions.copy_marquee).Value) return Actions.copy_marquee;
                if (this.uiStateManager.EditorActionAvailability.Get(Actions.copy_layers).Value) return Actions.copy_layers;
            }
            else if (selected == FocusedPanelType.FrameAnimation)
            {
                if (this.uiStateManager.EditorActionAvailability.Get(Actions.copy_frames).Value) return Actions.copy_frames;
            }
            else if (selected == FocusedPanelType.SpriteAnimation)
            {
                if (this.uiStateManager.EditorActionAvailability.Get(Actions.copy_sprites).Value) return Actions.copy_sprites;
            }

            return action;
        }
        /// <summary>
        /// Same resolution for delete; when the focused panel's variant is unavailable, the plain
        /// delete action is returned.
        /// </summary>
        Actions convertActionDelete(Actions action)
        {
            if (action != Actions.delete) return action;

            FocusedPanelType selected = this.uiStateManager.MainWindow.FocusedPanel;

            if (selected == FocusedPanelType.CanvasEdit)
            {
                if (this.uiStateManager.EditorActionAvailability.Get(Actions.delete_marquee).Value) return Actions.delete_marquee;
            }
            else if (selected == FocusedPanelType.Palette)
            {
                if (this.uiStateManager.EditorActionAvailability.Get(Actions.delete_colors).Value) return Actions.delete_colors;
            }
            else if (selected == FocusedPanelType.LayerList)
            {
                // Marquee deletion takes priority over deleting layers when both are available.
                if (this.uiStateManager.EditorActionAvailability.Get(Actions.delete_marquee).Value) return Actions.delete_marquee;
                if (this.uiStateManager.EditorActionAvailability.Get(Actions.delete_layers).Value) return Actions.delete_layers;
            }
            else if (selected == FocusedPanelType.FrameAnimation)
            {
                if (this.uiStateManager.EditorActionAvailability.Get(Actions.delete_frames).Value) return Actions.delete_frames;
            }
            else if (selected == FocusedPanelType.SpriteAnimation)
            {
                if (this.uiStateManager.EditorActionAvailability.Get(Actions.delete_sprites).Value) return Actions.delete_sprites;
            }

            return action;
        }

        void initMainMenuEdit()
        {
            // Undo and redo go through the canvas command object, and the explicit Refresh
            // afterwards redraws the canvas with the restored state.
            this.editorActions.Add(Actions.undo, () =>
            {
                if (this.c == null) return;
                this.c.Cmd.Undo();
                this.c.Refresh();
            });
            this.editorActions.Add(Actions.redo, () =>
            {
                if (this.c == null) return;
                this.c.Cmd.Redo();
                this.c.Refresh();
            });
            // The generic paste dispatches on what the clipboard holds: image and layer content
            // both go to PasteLayers with false, while palette, frame and sprite content go to
            // their own paste methods. Any other content type does nothing. GetContentType is
            // queried again for each branch tested.
            this.editorActions.Add(Actions.paste, () =>
            {
                if (this.c == null) return;

                if (this.clipboard.GetContentType() == ClipboardContentType.Image)
                {
                    this.methods.PasteLayers(this.c, false);
                }
                else if (this.clipboard.GetContentType() == ClipboardContentType.Palette)
                {
                    this.methods.PasteColors(this.c);
                }
                else if (this.clipboard.GetContentType() == ClipboardContentType.Frames)
                {
                    this.methods.PasteFrames(this.c);
                }
                else if (this.clipboard.GetContentType() == ClipboardContentType.Layers)
                {
                    this.methods.PasteLayers(this.c, false);
                }
                else if (this.clipboard.GetContentType() == ClipboardContentType.Sprites)
                {
                    this.methods.PasteSprites(this.c);
                }
            });
            // Same as a layer paste, but passes true to PasteLayers, which the paste_layers action
            // also passes.
            this.editorActions.Add(Actions.paste_new_layer, () =>
            {
                if (this.c == null) return;

                this.methods.PasteLayers(this.c, true);
            });
            this.editorActions.Add(Actions.canvas_size, () =>
            {
                this.uiStateManager.SubWindow.Show(SubWindowType.CanvasSize);
            });
            this.editorActions.Add(Actions.grid_size, () =>
            {
                this.uiStateManager.SubWindow.Show(SubWindowType.GridSize);
            });
            // Frame animation can only be switched on from the None state; a canvas already using
            // sprite animation is left as it is, so switching between the two needs
            // disable_animation first.
            this.editorActions.Add(Actions.enable_frame_animation, () =>
            {
                if (this.c == null) return;

                if (this.c.AnimationType == CanvasAnimationType.None) this.c.Cmd.Basis.SetAnimationType(CanvasAnimationType.Frame);
            });
            this.editorActions.Add(Actions.enable_sprite_animation, () =>
            {
                if (this.c == null) return;

                if (this.c.AnimationType == CanvasAnimationType.None) this.c.Cmd.Basis.SetAnimationType(CanvasAnimationType.Sprite);
            });

            // Sprite animation can always be turned off. Frame animation is turned off only when
            // exactly one frame exists; with two or more frames the user gets a notification
            // dialog instead and the animation type stays unchanged.
            this.editorActions.Add(Actions.disable_animation, () =>
            {
                if (this.c == null) return;

                if (this.c.AnimationType == CanvasAnimationType.Sprite) this.c.Cmd.Basis.SetAnimationType(CanvasAnimationType.None);
                else if (this.c.AnimationType == CanvasAnimationType.Frame)
                {
                    if (this.c.Frames.Length == 1) this.c.Cmd.Basis.SetAnimationType(CanvasAnimationType.None);
                    else
                    {
                        this.uiStateManager.Dialog.ShowNormaDialog(DialogButtonType.OK, this.language.Alerts.Notifications.Get("cant_disable_frame_animation"));
                    }
                }
            });
        }

        void initMainMenuFile()
        {
            this.editorActions.Add(Actions.new_canvas, () =>
            {
                this.uiStateManager.ModalWindow.Show(ModalWindowType.NewCanvas);
            });
            // Clipboard sources are tried in the order frames, layers, image, and only the first
            // one present is used. Each using block disposes the data it fetched once the new
            // canvas has been created, and a null result from Get creates nothing.
            this.editorActions.Add(Actions.new_canvas_from_clipboard, () =>
            {
                if (this.clipboard.Frames.Contains())
                {
                    using (IntermediateData? it_data = this.clipboard.Frames.Get())
                    {
                        if (it_data != null) this.methods.CreateNewCanvasFromIntermediateData(it_data);
                    }
                }
                else if (this.clipboard.Layers.Contains())
                {
                    using (IntermediateData? it_data = this.clipboard.Layers.Get())
                    {
                        if (it_data != null) this.methods.CreateNewCanvasFromIntermediateData(it_data);
                    }
                }
                else if (this.clipboard.Image.Contains())
                {
                    using (GuiImage32? image = this.clipboard.Image.Get())
                    {
                        if (image != null)
                        {
                            // An image has no intermediate form of its own, so one is generated
                            // from it here and disposed right after the canvas is built from it.
                            using (IntermediateData it_data = IntermediateDataGenerator.Generate_FromImage(image))
                            {
                                this.methods.CreateNewCanvasFromIntermediateData(it_data);
                            }
                        }
                    }
                }
            });
            this.editorActions.Add(Actions.open_canvas, () =>
            {
                this.methods.OpenCanvasWithDialog();
            });
            // Save and SaveAs receive c as it is at this moment, with no null check here.
            this.editorActions.Add(Actions.save_canvas, () =>
            {
                this.methods.Save(this.c);
            });
            this.editorActions.Add(Actions.save_as_canvas, () =>
            {
                this.methods.SaveAs(this.c);
            });
            this.editorActions.Add(Actions.export_image, () =>
            {
                this.uiStateManager.ModalWindow.Show(ModalWindowType.ExportImage);
            });
            this.editorActions.Add(Actions.export_frames, () =>
            {
                this.uiStateManager.ModalWindow.Show(ModalWindowType.ExportFrames);
            });
            this.editorActions.Add(Actions.quit, () =>
            {
                this.uiStateManager.MainWindow.RequestToQuit();
            });
        }


        void initMainMenuHelp()
        {
            // Opens the online manual in the system's default handler. UseShellExecute must be
            // true for Process.Start to hand an address to the shell; on .NET Core it defaults to
            // false, and starting an address would then throw.
            this.editorActions.Add(Actions.open_manual, () =>
            {
                string url = "https://manual-site.example/tools/paint/manual/";
                try
                {
                    System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo(url);
                    psi.UseShellExecute = true;

                    Process.Start(psi);
                }
                catch
                {
                    DebugTools.Log("afew");
                }
            });
        }
        void initMainMenuSelect()
        {
            this.editorActions.Add(Actions.disable_marquee, () =>
            {
                this.c.Cmd.Marquee.Disable();
            });
            // Selects the whole canvas by building a full-size 8-bit mask where every pixel is 255
            // and installing it at the canvas origin. The mask texture is disposed when the using
            // block ends.
            this.editorActions.Add(Actions.select_all_marquee, () =>
            {
                using (GLTexture8 mask_t = new GLTexture8(this.current.Canvas.Size))
                {
                    // Clear8 paints whatever texture is the current target, so the target has to
                    // be set to the new mask first.
                    GLPaint.SetTarget8(mask_t);
                    GLPaint.Clear8(255);

                    this.current.Canvas.Cmd.Marquee.SetMask(mask_t, Point.Empty);
                }
            });



            // The two flags are horizontal and vertical, so this call mirrors the selection left
            // to right; the vertical handler below passes them the other way round.
            this.editorActions.Add(Actions.flip_marquee_h, () =>
            {
                current.Canvas.Cmd.Marquee.Flip(true, false);
                current.Canvas.Refresh();
            });
            this.editorActions.Add(Actions.flip_marquee_v, () =>
            {
                current.Canvas.Cmd.Marquee.Flip(false, true);
                current.Canvas.Refresh();
            });
            // Rotates the selection in place: the destination is the current marquee bounds, both
            // scales are 1.0 so the size is unchanged, no flips are applied and the center is
            // passed as Point.Empty. The 180 and 270 handlers differ only in angle.
            this.editorActions.Add(Actions.rotate_marquee_90, () =>
            {
                current.Canvas.Cmd.Marquee.Transform(
                    dstRect: current.Canvas.Marquee.Bounds,
                    hScale: 1.0f,
                    vScale: 1.0f,
                    angle: 90.0f,
                    hFlip: false,
                    vFlip: false,
                    center: Point.Empty
                    );
                current.Canvas.Refresh();
            });
            this.editorActions.Add(Actions.rotate_marquee_180, () =>
            {
                current.Canvas.Cmd.Marquee.Transform(
                    dstRect: current.Canvas.Marquee.Bounds,
                    hScale: 1.0f,
                    vScale: 1.0f,
                    angle: 180.0f,
                    hFlip: false,
                    vFlip: false,
                    center: Point.Empty
                    );
                current.Canvas.Refresh();
            });
            this.editorActions.Add(Actions.rotate_marquee_270, () =>
            {
                current.Canvas.Cmd.Marquee.Transform(
                    dstRect: current.Canvas.Marquee.Bounds,
                    hScale: 1.0f,
                    vScale: 1.0f,
                    angle: 270.0f,
                    hFlip: false,
                    vFlip: false,
                    center: Point.Empty
                    );
                current.Canvas.Refresh();
            });
            this.editorActions.Add(Actions.transform_marquee, () =>
            {
                this.uiStateManager.SubWindow.Show(SubWindowType.TransformMarquee);
            });
        }

        void initMainMenuView()
        {
            // These flip only the canvas view flags, set directly rather than through Cmd, so
            // pixel data and command history are not touched.
            this.editorActions.Add(Actions.flip_view_h, () =>
            {
                this.c.ViewFlipH = !this.c.ViewFlipH;
            });
            this.editorActions.Add(Actions.flip_view_v, () =>
            {
                this.c.ViewFlipV = !this.c.ViewFlipV;
            });
        }

        void initCanvasEdit()
        {
            this.editorActions.Add(Actions.cut_marquee, () =>
            {
                this.methods.CutMarquee(this.c);
            });
            this.editorActions.Add(Actions.copy_marquee, () =>
            {
                this.methods.CopyMarquee(this.c);
            });
            this.editorActions.Add(Actions.delete_marquee, () =>
            {
                this.methods.DeleteMarquee(this.c);
            });
            // Grid visibility is stored per canvas, whereas snapping is stored on the session's
            // canvas-edit settings.
            this.editorActions.Add(Actions.grid_visible, () =>
            {
                this.c.GridVisible = !this.c.GridVisible;
            });
            this.editorActions.Add(Actions.grid_snap, () =>
            {
                this.session.CanvasEdit.GridSnap = !this.session.CanvasEdit.GridSnap;
            });
            // Builds a new full-canvas mask and installs it as the marquee. With an enabled
            // marquee that has a mask, ReverseFillMask8 paints 255 over the canvas area with that
            // mask placed at the marquee's location; without one the whole canvas is filled, so
            // inverting an empty selection selects everything.
            this.editorActions.Add(Actions.inverse_marquee, () =>
            {
                using (GLTexture8 m2 = new GLTexture8(this.c.Size))
                {
                    GLPaint.SetTarget8(m2);

                    if (this.c.Marquee.Enabled && this.c.Marquee.Mask != null)
                    {
                        GLPaint.ReverseFillMask8(this.c.Marquee.Mask, new(Point.Empty, m2.Size), new(this.c.Marquee.Location, this.c.Marquee.Mask.Size), 255);
                    }
                    else
                    {
                        GLPaint.FillRect8(new(Point.Empty, m2.Size), 255);
                    }

                    this.c.Cmd.Marquee.SetMask(m2, Point.Empty);
                }
            });


            this.editorActions.Add(Actions.shift_color_index, () =>
            {
                this.uiStateManager.SubWindow.Show(SubWindowType.ShiftColorIndex);
            });
        }

        void initFrameAnimation()
        {
            // The new frame becomes the current frame and all frame checks are cleared, leaving
            // only the new frame selected before the redraw.
            this.editorActions.Add(Actions.new_frame, () =>
            {
                int createdIndex = this.c.Cmd.Frames.CreateFrame();

                this.c.FrameSelector.SetCurrentFrame(createdIndex);
                this.c.FrameSelector.ClearCheckedFrames();
                this.c.Refresh();
            });
            this.editorActions.Add(Actions.delete_frames, () =>
            {
                this.c.Cmd.Frames.Delete();
            });
            this.editorActions.Add(Actions.duplicate_frames, () =>
            {
                this.methods.DuplicateFrames(this.c);
            });
            // DuplicateLinked returns the created frame's index and the indices to mark as
            // checked; both are pushed into the selector before refreshing.
            this.editorActions.Add(Actions.duplicate_linked, () =>
            {
                (int created, int[] checkedInds) = this.c.Cmd.Frames.DuplicateLinked();

                this.c.FrameSelector.SetCurrentFrame(created);
                this.c.FrameSelector.SetCheckedFrames(checkedInds);
                this.c.Refresh();
            });
            // Toggles playback based on the animation mode's IsAnimating flag: stops it if
            // running, otherwise starts it.
            this.editorActions.Add(Actions.frame_animation_play_pause, () =>
            {
                if (this.uiStateManager.Modes.FrameAnimation.IsAnimating)
                {
                    this.uiStateManager.FrameAnimation.StopAnimation();
                }
                else this.uiStateManager.FrameAnimation.StartAnimation();
            });
            this.editorActions.Add(Actions.frame_animation_first, () =>
            {
                this.c.FrameSelector.MoveCurrentToFirst();
            });
            this.editorActions.Add(Actions.frame_animation_prev, () =>
            {
                this.c.FrameSelector.MoveCurrentToPrev(true);
            });
            this.editorActions.Add(Actions.frame_animation_next, () =>
            {
                this.c.FrameSelector.MoveCurrentToNext(true);
            });
            this.editorActions.Add(Actions.frame_animation_last, () =>
            {
                this.c.FrameSelector.MoveCurrentToLast();
            });
            // Onion-skin visibility lives on the session rather than on a canvas.
            this.editorActions.Add(Actions.toggle_onionskin_visible, () =>
            {
                this.session.FrameAnimation.OnionSkinVisible = !this.session.FrameAnimation.OnionSkinVisible;
            });
            this.editorActions.Add(Actions.rename_frame, () =>
            {
                this.uiStateManager.ModalWindow.Show(ModalWindowType.RenameFrame);
            });
            this.editorActions.Add(Actions.animation_speed, () =>
            {
                this.uiStateManager.ModalWindow.Show(ModalWindowType.FrameAnimationSpeed);
            });
            this.editorActions.Add(Actions.cut_frames, () =>
            {
                this.methods.CutFrames(this.c);
            });
            this.editorActions.Add(Actions.copy_frames, () =>
            {
                this.methods.CopyFrames(this.c);
            });
            this.editorActions.Add(Actions.paste_frames, () =>
            {
                this.methods.PasteFrames(this.c);
            });
        }


        void initLayerList()
        {
            // Layer creation needs a current root in the layer selector; without one nothing
            // happens. The created layer becomes current and checks are cleared, as with new
            // frames.
            this.editorActions.Add(Actions.new_layer, () =>
            {
                if (this.c.LayerSelector.CurrentRoot == null) return;

                int createdIndex = this.c.Cmd.Layers.CreateNewPaperLayer();
                this.c.LayerSelector.CurrentRoot.SetCurrentLayer(createdIndex);
                this.c.LayerSelector.CurrentRoot.ClearCheckedLayers();
                this.c.Refresh();
            });
            this.editorActions.Add(Actions.new_folder, () =>
            {
                if (this.c.LayerSelector.CurrentRoot == null) return;

                int createdIndex = this.c.Cmd.Layers.CreateNewFolderLayer();
                this.c.LayerSelector.CurrentRoot.SetCurrentLayer(createdIndex);
                this.c.LayerSelector.CurrentRoot.ClearCheckedLayers();
                this.c.Refresh();
            });
            this.editorActions.Add(Actions.delete_layers, () =>
            {
                this.methods.DeleteLayers(this.c);
            });
            this.editorActions.Add(Actions.merge_down, () =>
            {
                this.c.Cmd.Layers.MergeDown();
                this.c.Refresh();
            });
            // Reads the current layer's transparency lock from c.Layers and writes the negated
            // value through Cmd. Unlike clipping below, no Refresh follows.
            this.editorActions.Add(Actions.lock_transparent, () =>
            {
                if (this.c.LayerSelector.CurrentRoot == null) return;

                int currentLayer = this.c.LayerSelector.CurrentRoot.CurrentLayer;
                this.c.Cmd.Layers.SetLayerInfoIsTransparentLocked(currentLayer, !this.c.Layers.GetLayerInfoPaperIsTransparentLocked(currentLayer));
            });
            this.editorActions.Add(Actions.clipping, () =>
            {
                if (this.c.LayerSelector.CurrentRoot == null) return;

                // Toggles clipping on the current layer the same way, then refreshes because
                // clipping changes how layers are drawn.
                int currentLayer = this.c.LayerSelector.CurrentRoot.CurrentLayer;
                this.c.Cmd.Layers.SetLayerInfoIsClipping(currentLayer, !this.c.Layers.GetLayerInfoIsClipping(currentLayer));
                this.c.Refresh();
            });
            this.editorActions.Add(Actions.duplicate_layers, () =>
            {
                this.methods.DuplicateLayers(this.c);
            });
            this.editorActions.Add(Actions.cut_layers, () =>
            {
                this.methods.CutLayers(this.c);
            });
            this.editorActions.Add(Actions.copy_layers, () =>
            {
                this.methods.CopyLayers(this.c);
            });
            this.editorActions.Add(Actions.paste_layers, () =>
            {
                this.methods.PasteLayers(this.c, true);
            });
        }

        void initPalette()
        {
            this.editorActions.Add(Actions.duplicate_colors, () =>
            {
                this.methods.DuplicateColors(this.c);
            });
            this.editorActions.Add(Actions.cut_colors, () =>
            {
                this.methods.CutColors(this.c);
            });
            this.editorActions.Add(Actions.copy_colors, () =>
            {
                this.methods.CopyColors(this.c);
            });
            this.editorActions.Add(Actions.paste_colors, () =>
            {
                this.methods.PasteColors(this.c);
            });
            this.editorActions.Add(Actions.delete_colors, () =>
            {
                this.methods.DeleteColors(this.c);
            });
            // Moves the main color up one palette row by subtracting the palette's column count.
            // For example, with 16 columns, index 20 becomes 4, while index 5 stays put because 5
            // - 16 is below 0.
            this.editorActions.Add(Actions.select_color_up, () =>
            {
                if (this.c.Palette.MainColorIndex - this.uiStateManager.Palette.ColumnCount >= 0)
                {
                    // The check above keeps the result at 0 or more, so this byte subtraction does
                    // not wrap.
                    this.c.Palette.MainColorIndex -= (byte)this.uiStateManager.Palette.ColumnCount;
                }
            });
            // Left stops at index 0 and right stops at 255, so the selection never wraps to the
            // other end of the palette.
            this.editorActions.Add(Actions.select_color_left, () =>
            {
                if (this.c.Palette.MainColorIndex > 0)
                {
                    this.c.Palette.MainColorIndex--;
                }
            });
            // Moves down one row only if the result stays within a byte: with 16 columns, index
            // 200 becomes 216, but index 250 would give 266 and is left unchanged.
            this.editorActions.Add(Actions.select_color_down, () =>
            {
                if (this.c.Palette.MainColorIndex + this.uiStateManager.Palette.ColumnCount <= 255)
                {
                    this.c.Palette.MainColorIndex += (byte)this.uiStateManager.Palette.ColumnCount;
                }
            });
            this.editorActions.Add(Actions.select_color_right, () =>
            {
                if (this.c.Palette.MainColorIndex < 255)
                {
                    this.c.Palette.MainColorIndex++;
                }
            });
        }



        /// <summary>
        /// The sprite panel's handlers only pass the current canvas to the shared general methods;
        /// the selection and clipboard work is done there.
        /// </summary>
        void initSpriteAnimation()
        {
            this.editorActions.Add(Actions.delete_sprites, () =>
            {
                this.methods.DeleteSprites(this.c);
            });
            this.editorActions.Add(Actions.duplicate_sprites, () =>
            {
                this.methods.DuplicateSprites(this.c);
            });
            this.editorActions.Add(Actions.cut_sprites, () =>
            {
                this.methods.CutSprites(this.c);
            });
            this.editorActions.Add(Actions.copy_sprites, () =>
            {
                this.methods.CopySprites(this.c);
            });
            this.editorActions.Add(Actions.paste_sprites, () =>
            {
                this.methods.PasteSprites(this.c);
            });
        }
    }
}
