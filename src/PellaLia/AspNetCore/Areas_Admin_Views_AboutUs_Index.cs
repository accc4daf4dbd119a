/*
 * Renders the admin About Us page for a WebInfomation model: an editor for the about-us text and a
 * sortable table of detail entries, followed by a script section that drives both. ExecuteAsync
 * writes the markup in page order, fills the first textarea from Model.AboutUsTitle and embeds
 * ViewBag.details as the starting Vue data. In the browser, a Vue instance attaches TinyMCE
 * editors to both textareas and posts each change to an /api/about endpoint. The local details
 * array changes only after a response whose isSuccess is true, and row order stays on the client
 * until Update sort sends the whole list.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemAttribute(typeof(AspNetCore.Areas_Admin_Views_AboutUs_Index), @"mvc.1.0.view", @"/Areas/Admin/Views/AboutUs/Index.cshtml")]
namespace AspNetCore
{
    /// <summary>
    /// The two SHA1 attributes record hashes of the view source and of the admin imports file it
    /// depends on, so the hosting layer can match this class to those .cshtml files.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"081a7236dd63232f0176ad2c85b94ebf2ed55aa8", @"/Areas/Admin/Views/AboutUs/Index.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"b1499fb62db543781d4838b54460cabb112be8e7", @"/Areas/Admin/Views/_ViewImports.cshtml")]
    public class Areas_Admin_Views_AboutUs_Index : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<PellaLia.Models.WebInfomation>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Emits the page strictly in sequence, so splitting or reordering the Write calls reorders
        /// the HTML; warning 1998 is disabled because the method contains no await.
        /// </summary>
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // The Title entry is left in ViewData for the surrounding layout to read; this page
            // does not write it itself.
            ViewData["Title"] = "About us";

// The textarea with id description is the element that setTinyMce('#description', 14) turns into
// an editor in mounted(), and update() reads it back by that id.
WriteLiteral("\n\n<section class=\"content-header\">\n    <div class=\"container-fluid\">\n        <div class=\"row mb-2\">\n            <div class=\"col-sm-6\">\n                <h1>About Us</h1>\n            </div>\n        </div>\n    </div><!-- /.container-fluid -->\n</section>\n\n<section class=\"content\">\n    <div class=\"container-fluid\">\n        <div class=\"row\">\n            <div class=\"col-12\">\n                <div class=\"card\">\n                    <div class=\"card-header\">\n                        <h3 class=\"card-title\">About Us</h3>\n                    </div>\n                    <!-- /.card-header -->\n                    <div class=\"card-body table-responsive\">\n                        <textarea id=\"description\" class=\"form-control\" rows=\"5\">");
            // Write HTML-encodes the stored text, so any markup in AboutUsTitle reaches the
            // browser as the textarea's plain value, which TinyMCE then loads as editable HTML
            // rather than the page rendering it.
            Write(Model.AboutUsTitle);

WriteLiteral("</textarea>\n                    </div>\n                    <div class=\"text-right card-footer\">\n                        <button ");
            // The '@click' attributes are written as literal text and are Vue's shorthand for
            // v-on:click, so they reach the browser unchanged for Vue to bind.
            WriteLiteral("@click=\"update()\" class=\"btn btn-primary\">Save</button>\n                    </div>\n                    <!-- /.card-body -->\n                </div>\n                <!-- /.card -->\n            </div>\n            <div class=\"col-12\">\n                <div class=\"card\">\n                    <div class=\"card-header d-flex align-items-center\">\n                        <h3 class=\"card-title\">About us detail</h3>\n                        <button v-on:click=\"show_modal_add_detail()\" class=\"btn btn-xs btn-info float-right\">Add detail</button>\n                    </div>\n                    <!-- /.card-header -->\n                    <div class=\"card-body table-responsive p-0\">\n                        <table class=\"table table-bordered text-nowrap\">\n                            <thead>\n                                <tr");
            // The tbody is rendered through the draggable component bound to details, so dragging
            // a row reorders that array directly; the end event only reveals the Update sort
            // button and saves nothing.
            WriteLiteral(">\n                                    <th>Description</th>\n                                    <th>#</th>\n                                </tr>\n                            </thead>\n                            <tbody is=\"draggable\" :list=\"details\" tag=\"tbody\" v-on:end=\"show_update_sort_button=true\">\n                                <tr v-for=\"(i,index) in details\" v-bind:key=\"index\" v-bind:element=\"\'tbody\'\">\n                                    <td><p v-html=\"i.Description\"></p></td>\n                                    <td>\n                                        <button class=\"btn btn-xs btn-primary\" ");
            WriteLiteral("@click=\"edit_detail(i)\">Edit</button>\n                                        <button class=\"btn btn-xs btn-danger\" ");
            // Delete passes just i.Id, and delete_detail later finds the row to remove by
            // comparing each entry's Id with it.
            WriteLiteral(@"@click=""delete_detail(i.Id)"">Delete</button>
                                    </td>
                                </tr>
                            </tbody>
                        </table>
                    </div>
                    <!-- /.card-body -->
                    <div class=""card-header"">
                        <small>Kéo thả để sắp xếp dữ liệu</small>
                        <button class=""btn btn-sm btn-info"" v-on:click=""update_sort()"" v-show=""show_update_sort_button"">Update sort</button>
                    </div>
                </div>
                <!-- /.card -->
            </div>
        </div>
        <!-- /.row -->
    </div><!-- /.container-fluid -->
</section>

<div id=""modal-add-detail"" class=""modal"" tabindex=""-1"" role=""dialog"">
    <div class=""modal-dialog"" role=""document"">
        <div class=""modal-content"">
            <div class=""modal-header"">
                <h5 class=""modal-title"">Add</h5>
                <button type=""button"" class=""close"" data-dismiss=""modal"" aria-l");
            // One modal serves both adding and editing; the script swaps its title text and uses
            // editing_detail to decide which endpoint Save changes calls.
            WriteLiteral(@"abel=""Close"">
                    <span aria-hidden=""true"">&times;</span>
                </button>
            </div>
            <div class=""modal-body"">
                <textarea id=""new_detail_text"" class=""form-control"" style=""margin:10px;""></textarea>
            </div>
            <div class=""modal-footer"">
                <button ");
            WriteLiteral("@click=\"save_detail\" type=\"button\" class=\"btn btn-primary\">Save changes</button>\n                <button type=\"button\" class=\"btn btn-secondary\" data-dismiss=\"modal\">Close</button>\n            </div>\n        </div>\n    </div>\n</div>\n");
            // Places the script block in the Scripts section, which appears wherever the layout
            // renders that section. Sortable is loaded before the Vue.Draggable bundle that builds
            // on it.
            DefineSection("Scripts", async() => {
                WriteLiteral(@"
    <script src=""//cdn.jsdelivr.net/npm/sortablejs@1.8.4/Sortable.min.js""></script>
    <script src=""//cdnjs.cloudflare.com/ajax/libs/Vue.Draggable/2.20.0/vuedraggable.umd.min.js""></script>
    <script>function setTinyMce(selector, fontSize) {
            tinymce.init({
                selector: selector,
                height: 200,
                menubar: false,
                toolbar: 'bold | fontsizeselect',
                fontsize_formats: ""14px 16px 18px 20px"",
                content_style: '");
                // content_style joins the fontSize argument into the editor's body CSS, so
                // setTinyMce('#new_detail_text', 20) shows 20px text and the description editor
                // shows 14px.
                WriteLiteral(@"@import url(""https://fonts.googleapis.com/css2?family=Montserrat:wght@400;700&display=swap""); body {font-size:' + fontSize + 'px;  }'
            });
        }

        var app = new Vue({
            el: ""#app"",
            data() {
                return {
                    show_update_sort_button: false,
                    details:  ");
Write(Html.Raw(global::System.Convert.ToString((object)ViewBag.details).Replace("<", "\\u003c")));

                // editing_detail is null while adding and holds a row object while editing.
                // mounted() creates both editors only once the Vue instance is mounted, so the
                // tinymce.get calls in the methods rely on that having already run.
                WriteLiteral(@",
                    editing_detail: null,
                }
            },
            mounted() {
                setTinyMce('#new_detail_text', 20);
                setTinyMce(""#description"", 14);
            },
            methods: {
                show_modal_add_detail() {
                    this.editing_detail = null;
                    tinymce.get(""new_detail_text"").setContent('');
                    $('.modal-title').text('Add');
                    $('#modal-add-detail').modal('show');
                },
                update() {
                    ShowLoading(true);
                    var vm = this;
                    var myContent = tinymce.get(""description"").getContent();
                    axios.post(""/api/about/description"", {
                        aboutUsTitle: myContent
                    }).then(function (res) {
                        if (res.status == 200) {
                            ShowLoading(false);
                            if (res.data.isSuccess) {
                   ");
                // edit_detail keeps a reference to the row object itself rather than a copy, so on
                // a successful update save_detail writes the new Description straight into the
                // displayed row.
                WriteLiteral(@"             toastr.success('Data has been saved successfully.');
                            } else {
                                toastr.error(res.data.message);
                            }
                        }
                    }).catch(function (err) {
                        ShowLoading(false);
                        toastr.error('Sorry, your request could not be processed.');
                    });
                },
                edit_detail(detail) {
                    this.editing_detail = detail;
                    tinymce.get(""new_detail_text"").setContent(detail.Description);
                    $('.modal-title').text('Edit');
                    $('#modal-add-detail').modal('show');
                },
                delete_detail(id) {
                    if (confirm(""are you sure to delete this detail?"")) {
                        ShowLoading(true);
                        var vm = this;
                        axios.post(""/api/about/"" + id).then(function (res) {
              ");
                // After a successful delete, filter picks the first entry with a matching Id and
                // splice removes it from details, which makes Vue drop that table row.
                WriteLiteral(@"              if (res.status == 200) {
                                if (res.data.isSuccess) {
                                    var item = vm.details.filter(function (e) { return e.Id == id })[0];
                                    vm.details.splice(vm.details.indexOf(item), 1);
                                    ShowLoading(false);
                                    toastr.success('Data has been saved successfully.');
                                } else {
                                    ShowLoading(false);
                                    toastr.error('Sorry, your request could not be processed.');
                                }
                            } else {
                                ShowLoading(false);
                                toastr.error('Sorry, your request could not be processed.');
                            }
                        }).catch(function (err) {
                            ShowLoading(false);
                            toastr.error('Sorry, your r");
                // save_detail chooses its endpoint from editing_detail: non-null posts { Id,
                // Description } to update_detail, null posts { Description } to /api/about to
                // create a new entry.
                WriteLiteral(@"equest could not be processed.')
                        });
                    }
                },
                save_detail() {
                    ShowLoading(true);
                    var vm = this;
                    var myContent = tinymce.get(""new_detail_text"").getContent();
                    if (this.editing_detail != null) {
                        var updateDetail = {
                            Id: vm.editing_detail.Id,
                            Description: myContent
                        };
                        axios.post(""/api/about/update_detail"", updateDetail).then(function (res) {
                            if (res.status == 200) {
                                ShowLoading(false);
                                if (res.data.isSuccess) {
                                    vm.editing_detail.Description = myContent;
                                    $('#modal-add-detail').modal('hide');
                                    toastr.success('Data has been saved successfully.');");
                WriteLiteral(@"
                                } else {
                                    toastr.error('Sorry, your request could not be processed.');
                                }
                            } else {
                                ShowLoading(false);
                                toastr.error('Sorry, your request could not be processed.');
                            }

                        }).catch(function (err) {
                            ShowLoading(false);
                            toastr.error('Sorry, your request could not be processed.');
                        });
                    } else {
                        var vm = this;
                        axios.post(""/api/about"", detail = {
                            Description: myContent
                        }).then(function (res) {
                            ShowLoading(false);
                            if (res.status == 200) {
                                if (res.data.isSuccess == true) {
                            ");
                // The created entry's Id comes from res.data.data, and unshift puts it at the top
                // of the table, so its sort position is sent only with the next Update sort.
                WriteLiteral(@"        detail.Id = res.data.data;
                                    vm.details.unshift(detail);
                                    $('#modal-add-detail').modal('hide');
                                    toastr.success('Data has been saved successfully.');
                                } else {
                                    toastr.error('Sorry, your request could not be processed.');
                                }
                            } else {
                                toastr.error('Sorry, your request could not be processed.');
                            }
                        }).catch(function (errer) {
                            ShowLoading(false);
                            toastr.error('Sorry, your request could not be processed.');
                        });
                    }
                },
                update_sort() {
                    ShowLoading(true);
                    var data = [];
                    for (var i = 0; i < this.details.length; i++) {
                        data.push({
                            index: (i + 1),
                            id: this.details[i].Id
                        });
                    }
                    axios.po");
                // update_sort numbers rows from 1 in their current order; for rows with Ids 7, 3
                // and 9 it posts [{index:1,id:7},{index:2,id:3},{index:3,id:9}].
                WriteLiteral(@"st(""/api/about/sort"", data).then(function (res) {
                        ShowLoading(false);
                        if (res.status == 200) {
                            if (res.data.isSuccess) {
                                toastr.success('Data has been saved successfully.');
                            } else {
                                toastr.error(res.data.message);
                            }
                        }
                    }).catch(function (error) {
                        ShowLoading(false);
                        toastr.error('Sorry, your request could not be processed.');
                    });;
                }
            }
        });</script>
");
            }
            );
        }
        #pragma warning restore 1998
        /// <summary>
        /// These RazorInject properties are filled in by the view activator before ExecuteAsync
        /// runs. Html is the one this page uses, for Html.Raw in the details data.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<PellaLia.Models.WebInfomation> Html { get; private set; }
    }
}
#pragma warning restore 1591
