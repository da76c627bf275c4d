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

-- Clientes e parâmetros de relatório: the point-of-sale groups the report parameters offer.
insert into ponto_venda_grupo (id_ponto_venda_grupo, descricao) values (1, 'Salão'), (2, 'Delivery');
