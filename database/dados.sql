-- The least data the jobs need. Ids below 1000; new rows get ids from 1000 on (schema.sql).
-- User admin, password admin (MD5 in usuario.senha).

insert into pais (id_pais, nome, id_ibge) values (1, 'Brasil', '1058');
insert into uf (uf, nome, id_ibge, fundo_pobreza, id_pais) values ('RS', 'Rio Grande do Sul', '43', 0, 1);
insert into cidade (id_cidade, nome, id_ibge, uf) values (1, 'Caxias do Sul', '4305108', 'RS');

insert into empresa (id_empresa, nome) values (1, 'Restaurante Modelo');

insert into filial (id_filial, codigo_filial, razao_social, nome_fantasia, apelido, cnpj, ie, logradouro, endereco_numero,
    bairro, cep, fone1_ddd, fone1_numero, email, id_perfil_sped, tipo_atividade, cnpj_portal,
    hora_atendimento_inicio, hora_atendimento_fim, id_empresa, id_cidade)
values (1, 1, 'Restaurante Modelo Ltda', 'Restaurante Modelo', 'Matriz', '11222333000181', 'ISENTO', 'Rua Sinimbu', '100',
    'Centro', '95020000', '54', '32220000', 'contato@restaurante.example', 0, 0, false,
    '08:00', '23:00', 1, 1);

insert into configuracao_filial (id_filial, alterna_preco_varejo_atacado, email_nfe_automatico, consultar_num_serie_pdv,
    aliquota_servico, ultimo_nsu_nfe_destinada, integrar_forca_vendas, controlar_estoque_pdv, login_inicial,
    habilitar_controle_mesas, percentual_taxa_servico, gerar_numero_comandas, imprimir_fechamento_concluir,
    numero_maximo_comanda, local_entrega_automatico_delivery, imprimir_delivery_fechamento)
values (1, false, false, false, 0, 0, false, false, false, true, 10, false, false, 0, 0, false);

insert into usuario (id_usuario, login, nome, ativo, senha, id_perfil_usuario, vendedor, email, tecnico, id_filial_trabalho)
values (1, 'admin', 'Administrador', true, md5('admin'), 1, true, 'admin@restaurante.example', false, 1);
insert into usuario_filial (id_usuario, id_filial) values (1, 1);

-- Profile 1 holds every permission the screens check.
insert into permissao_acesso_perfil_usuario (id_perfil_usuario, id_permissao_acesso, id_valor_permissao_acesso)
select 1, p, 1 from unnest(array['14.5', '14.12', '49.2', '49.3', '49.4', '49.5', '49.6', '49.7', '49.8']) p;

-- Branch settings, users' printers per sector (issue 3): scales, printers, sectors (one inactive), a second user.
insert into balancas (id_balanca, descricao, url, codigo) values (31, 'Balança do balcão', 'http://127.0.0.1:8090/balanca', 1);
insert into impressoras (id_impressora, descricao, nome_impressora, porta, endereco_rede, tipo_comunicacao, modelo_impressora, principal)
values (31, 'Impressora da cozinha', 'Cozinha', '', '', 'Mapeada', 'NaoDefinada', false),
       (32, 'Impressora do caixa', 'Caixa', '', '', 'Mapeada', 'NaoDefinada', true);
insert into setor (id_setor, nome, ativo, id_impressora, id_filial)
values (31, 'Cozinha', true, 31, 1), (32, 'Bar', true, 32, 1), (33, 'Confeitaria', false, 31, 1);
insert into usuario (id_usuario, login, nome, ativo, senha, id_perfil_usuario, vendedor, email, tecnico, id_filial_trabalho)
values (31, 'garcom', 'Garçom', true, md5('garcom'), 1, true, 'garcom@restaurante.example', false, 1);
insert into usuario_filial (id_usuario, id_filial) values (31, 1);

-- Tables, table map, sectors and the sector item board (issue 4): tables, a product for each sector of issue 3,
-- an open tab with items on table 1.
insert into mesa (id_mesa, codigo_mesa, descricao, cor, situacao, observacao, ativa, id_filial)
values (41, 1, 'Mesa 1', '', 'Livre', '', true, 1), (42, 2, 'Mesa 2', '', 'Livre', '', true, 1), (43, 3, 'Varanda', '', 'Livre', '', true, 1);
insert into hierarquia_produto (id_hierarquia_produto, nome, sequencia, id_loja_virtual, situacao_loja_virtual, quantidade_partes, integrar, id_setor)
values ('41', 'Pratos', 1, 0, 'NaoIntegrado', 1, true, 31), ('42', 'Bebidas', 2, 0, 'NaoIntegrado', 1, true, 32);
insert into produto (id_produto, nome, situacao, id_usuario_cadastro, data_hora_cadastro, tipo_variacao, preco_custo, preco_aquisicao,
    preco_venda, preco_venda_atacado, tributacao_pis_diferenciada, aliquota_pis, tributacao_cofins_diferenciada, aliquota_cofins,
    id_situacao_tributaria_ipi, aliquota_ipi, origem_produto, tipo_item, valor_energetico, valor_energetico_percentual,
    quantidade_carboidratos, quantidade_carboidratos_percentual, quantidade_proteinas, quantidade_proteinas_percentual,
    quantidade_gorduras_totais, quantidade_gorduras_totais_percentual, quantidade_gorduras_saturadas,
    quantidade_gorduras_saturadas_percentual, quantidade_gorduras_trans, quantidade_gorduras_trans_percentual,
    quantidade_fibra_alimentar, quantidade_fibra_alimentar_percentual, quantidade_sodio, quantidade_sodio_percentual,
    dias_validade, mva_interno, mva_externo, integrar_tablet, id_loja_virtual, percentual_reducao_bc_icms, enviar_balanca,
    id_hierarquia_produto)
values (41, 'Filé à parmegiana', 1, 1, '2026-01-01', 0, 20, 20, 45, 45, false, 0, false, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0,
        0, 0, 0, 0, 0, 0, 0, 0, 0, true, 0, 0, false, '41'),
       (42, 'Suco de laranja', 1, 1, '2026-01-01', 0, 3, 3, 8, 8, false, 0, false, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0,
        0, 0, 0, 0, 0, 0, 0, 0, 0, true, 0, 0, false, '42');
insert into produto_variacao (id_produto, id_variacao, nome, situacao, integracao_loja_virtual, situacao_loja_virtual, id_loja_virtual)
values (41, 1, 'Diversos', 1, false, 'NaoIntegrado', 0), (42, 1, 'Diversos', 1, false, 'NaoIntegrado', 0);
insert into pre_venda (id_pre_venda, data_hora_cadastro, situacao, nsu, codigo_localizador, cpf_cnpj_entidade_cliente,
    situacao_replicacao_multiloja, entregue, id_filial, id_usuario_cadastro, id_mesa)
values (41, now(), 1, 41, '41', '', 0, false, 1, 1, 41);
insert into item_pre_venda (id_item_pre_venda, id_produto, id_variacao, codigo_sinonimo, sigla_unidade_logistica_secundaria,
    quantidade_secundaria, sigla_unidade_logistica, quantidade_primaria, valor_unitario_bruto, valor_unitario_liquido,
    valor_total_liquido, id_usuario_vendedor, id_pre_venda, cancelado, nome_completo_item, imprimir, entregue, situacao,
    numero_serie, sequencia)
values (41, 41, 1, '', 'UN', 0, 'UN', 1, 45, 45, 45, 1, 41, false, 'Filé à parmegiana', true, false, 'Aberto', '', 0),
       (42, 42, 1, '', 'UN', 0, 'UN', 2, 8, 8, 16, 1, 41, false, 'Suco de laranja', true, false, 'Aberto', '', 0);

-- Clientes e parâmetros de relatório: the point-of-sale groups the report parameters offer.
insert into ponto_venda_grupo (id_ponto_venda_grupo, descricao) values (1, 'Salão'), (2, 'Delivery');
